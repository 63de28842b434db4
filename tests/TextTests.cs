/*
 * Checks how letter quads are built from per-letter widths and a 512-pixel texture grid. It also
 * covers timed text that clears itself, corner scaling of the interface and orientation following.
 * `MenuText` loads the menu and runs one frame so `coinText` exists, and `Vertices` reads back the
 * mesh that a draw produced.
 */
using UnityEngine;
using Xunit;

public class TextTests : GameTest
{
    static TextDisplay MenuText()
    {
        Host.LoadLevel("FirstScreenMainGame");
        Host.Frame();
        return GameObject.Find("coinText").GetComponent<TextDisplay>();
    }

    static Vector3[] Vertices(TextDisplay d)
    {
        return d.GetComponent<MeshFilter>().mesh.vertices;
    }

    [Fact]
    public void TextDisplayBuildsAQuadPerLetterWithGridUVsWidthsAndAlignment()
    {
        // The letter widths read the same on a device whose decimal separator is a comma.
        var before = System.Globalization.CultureInfo.CurrentCulture;
        // `InvariantCulture` itself is read-only, so a writable clone is changed instead.
        var comma = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        System.Globalization.CultureInfo.CurrentCulture = comma;
        var d = MenuText();
        // Four vertices per character of the text that is already shown.
        Assert.Equal(4 * d.displayText.Length, Vertices(d).Length);
        // 'a' 29 wide, 'b' 31, the space 'n' 34: "ab c" is 123 long; LEFT shifts by half an 'a'.
        var expected = new[] { (TextChunkAlign.LEFT, -14.5f), (TextChunkAlign.RIGHT, 108.5f), (TextChunkAlign.CENTER, 47f) };
        foreach (var (align, x) in expected)
        {
            d.align = align;
            d.DrawText("ab c");
            Vector3[] v = Vertices(d);
            // Twelve vertices are three quads for the four characters of "ab c".
            Assert.Equal(12, v.Length);
            // For LEFT, x = -14.5, so vertices 0, 4 and 8 sit at -39.5, -68.5 and -133.5. The gaps
            // are 29 for 'a', then 31 + 34 = 65. RIGHT is 123 past LEFT, and CENTER is half of
            // that, 61.5, past LEFT.
            Assert.Equal(x - 25, v[0].x, 3);
            Assert.Equal(-36.5f, v[0].y, 3);
            Assert.Equal(x - 29, v[4].x + 25, 3);
            Assert.Equal(x - 94, v[8].x + 25, 3);
            Vector2[] uv = d.GetComponent<MeshFilter>().mesh.uv;
            // The first and third quads share the 439/512 row and are 100/512 apart in u.
            Assert.Equal(new Vector2(50 / 512f, 439 / 512f), uv[0]);
            Assert.Equal(new Vector2(150 / 512f, 439 / 512f), uv[8]);
        }
        System.Globalization.CultureInfo.CurrentCulture = before;
    }

    [Fact]
    public void TimedTextClearsAfterItsViewTimeAndARedrawKeepsTheTimeLeft()
    {
        Host.LoadLevel("DuneDesert");
        Host.Step(0.5f);
        var scores = (InGameScoreDisplay)Object.FindObjectOfType(typeof(InGameScoreDisplay));
        TimedTextDisplay first = scores.bonusList[0], second = scores.bonusList[1];
        scores.newBonusDisplay("combo");
        Host.Step(1);
        scores.newBonusDisplay("bonus");
        // The older "combo" text moved to the second slot when "bonus" arrived.
        Assert.Equal("combo", second.displayText);
        Host.Step(1.9f);
        // Twenty vertices are the five letters of "combo".
        Assert.Equal(20, Vertices(second).Length);
        Host.Step(0.2f);
        // "combo" clears between 2.9 and 3.1 s after it was first shown. "bonus" clears at the
        // same age, 1 s later, so the move kept the time already spent.
        Assert.Empty(Vertices(second));
        Assert.Equal(20, Vertices(first).Length);
        Host.Step(1);
        Assert.Empty(Vertices(first));
        Assert.False(first.onDisplay);
    }

    [Fact]
    public void UVQuadCornersFlipTheRectIntoBottomLeftUVSpace()
    {
        var q = new UVQuad();
        // Rect x 100..150 and y 73..146 in a 512-pixel texture. The v values flip to 512 - 73 =
        // 439 and 439 - 73 = 366.
        q.updateQuadFromRect(new Rect(100, 73, 50, 73), 512);
        Assert.Equal(new Vector2(150 / 512f, 366 / 512f), q.A);
        Assert.Equal(new Vector2(100 / 512f, 366 / 512f), q.B);
        Assert.Equal(new Vector2(150 / 512f, 439 / 512f), q.C);
        Assert.Equal(new Vector2(100 / 512f, 439 / 512f), q.D);
        Assert.Equal(50 / 512f, q.width, 5);
        Assert.Equal(73 / 512f, q.height, 5);
    }

    [Fact]
    public void ALetterOutsideTheSetHasNoWidthAndDrawsWithoutUVs()
    {
        var d = MenuText();
        var manager = GameObject.Find("_textDisplay").GetComponent<TextManager>();
        Assert.Equal(0f, manager.getLetterPercent("#"));
        Assert.Equal(0.62f, manager.getLetterPercent("b"), 3);
        d.DrawText("#b");
        Vector3[] v = Vertices(d);
        // '#' has zero width, so 'b' starts where '#' did.
        Assert.Equal(v[0].x, v[4].x, 3);
    }

    [Fact]
    public void ScaleToFitMovesAndScalesTheCornersAndAlignedButtonsFollow()
    {
        Host.LoadLevel("FirstScreenMainGame");
        Host.Frame();
        var fit = (ScaleToFitInterface)Object.FindObjectOfType(typeof(ScaleToFitInterface));
        Transform more = GameObject.Find("moreGamesButton").transform, help = GameObject.Find("howToPlayButton").transform;
        // Position before the width change, 40 in from the bottom-right corner.
        Assert.Equal(new Vector3(440, 40, 0), more.position);
        Screen.width = 400;
        Host.Frame();
        Assert.Equal(40f, fit.topLeft.position.x, 3);
        Assert.Equal(440f, fit.bottomRight.position.x, 3);
        Assert.Equal(5 / 6f, fit.bottomLeft.localScale.x, 3);
        Assert.Same(fit.bottomRight, more.parent);
        // The 40-unit offsets scale to 40 * 5/6 ≈ 33.33 from each parent corner, so moreGames ends
        // at about (406.67, 33.33).
        Assert.Equal(new Vector3(440 - 40 * 5 / 6f, 40 * 5 / 6f, 0), more.position);
        Assert.Equal(new Vector3(40 + 40 * 5 / 6f, 320 - 40 * 5 / 6f, 0), help.position);
        Screen.width = 600;
        Host.Frame();
        // At width 600 the top-left corner moves to -60, but the scale stays 1.
        Assert.Equal(-60f, fit.topLeft.position.x, 3);
        Assert.Equal(1f, fit.topLeft.localScale.x, 3);
    }

    [Fact]
    public void EnvironmentCenterFollowsTheDeviceBetweenLandscapeLeftAndRight()
    {
        Host.LoadLevel("FirstScreenMainGame");
        Input.deviceOrientation = DeviceOrientation.LandscapeRight;
        Host.Frame();
        Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
        Input.deviceOrientation = DeviceOrientation.Portrait;
        Host.Frame();
        // Portrait is ignored, and the screen stays LandscapeRight.
        Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
        Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
        Host.Frame();
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
    }
}
