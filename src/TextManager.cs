/*
 * Maps characters to cells of a font texture grid for QuadManager. The letters string gives each
 * glyph's index. MakeUVRects builds one UV rectangle and quad per grid cell in row-major order.
 * factors gives each glyph's width as a fraction of letterWidth. Lookups turn characters into
 * indices or quads by their position in letters, and unknown characters give -1, null or 0.
 */
using UnityEngine;
using System;
using System.Resources;

[Serializable]
public class TextManager : QuadManager
{
	
   public string letters;
    public string spaceWidth;
    /// <summary>
    /// One rectangle per letter, indexed like letters.
    /// </summary>
    private Rect[] uvRects;

    private float[] widthPer;

    /// <summary>
    /// Pipe-separated width fractions, one for each character of letters, in the same order.
    /// </summary>
    public string factors ;
    private string[] letterFactors;

    public TextManager()
    {
        letters = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789!@%?+=',.";
        spaceWidth = "n";
        factors = "0.58|0.62|0.58|0.68|0.62|0.56|0.7|0.62|0.32|0.62|0.58|0.3|0.88|0.68|0.64|0.68|0.68|0.54|0.64|0.6|0.68|0.68|0.88|0.6|0.68|0.66|0.66|0.58|0.62|0.64|0.58|0.58|0.7|0.64|0.58|0.62|0.58|0.58|0.88|0.72|0.72|0.6|0.7|0.6|0.58|0.68|0.68|0.7|0.9|0.62|0.66|0.64|0.7|0.3|0.62|0.6|0.74|0.62|0.72|0.64|0.64|0.66|0.3|0.58|0.64|0.66|0.68|0.54|0.3|0.46|0.38";
    }

    public virtual void Awake()
    {

        int index = letters.IndexOf(spaceWidth);

        // Falls back to the first character of letters when spaceWidth is not found, so
        // getSpacePercent always has a known glyph.
        if (index < 0) spaceWidth = String.Empty + letters[0];

    }

	// Use this for initialization
	public virtual void Start ()
    {
       base.Start();

    }

    public override void MakeUVRects()
    {

        // "|"[0] is the '|' character, the separator overload Split takes.
        letterFactors = factors.Split("|"[0]);


        int tot = letters.Length;

        // The arrays have letters.Length slots, but the loop fills rows * cols cells. The grid
        // must therefore have no more cells than letters, or the indexing throws.
        uvRects = new Rect[tot];
        uvQuads = new UVQuad[tot];

        widthPer = new float[tot];

        int id = 0;

        int left = 0;
        int top = 0;

        for (int i = 0; i < rows; ++i)
        {
            for (int j = 0; j < cols; ++j)
            {

                // Cell (i, j) starts j letter widths across and i letter heights down. For
                // example, with 32-pixel cells, row 1 column 2 starts at left 64, top 32.
                left = (int)(j * letterWidth);
                top = (int)((i) * letterHeight);

                uvRects[id] = new Rect(left, top, letterWidth, letterHeight);
                uvQuads[id] = new UVQuad();
                uvQuads[id].updateQuadFromRect(uvRects[id], textureSize);
								
                id++;
            }
        }

        madeRects = true;
    }

    public override float letterSpace(int id)
    {
        // Needs letterFactors from MakeUVRects. For example, a factor of 0.5 with a letterWidth of
        // 40 gives 20.
        float wid = float.Parse(letterFactors[id], System.Globalization.CultureInfo.InvariantCulture);
        return letterWidth * wid; 
    }

    public override float getSpacePercent()
    {
        // The space is as wide as the spaceWidth glyph, 'n' by default.
        return getLetterPercent(spaceWidth);
    }


    public override float getLetterPercent(string str)
    {
				
				// Runs before letterFactors is read. Only the first character of str is looked up,
				// an unknown character gives 0, and an empty string throws.
				forceUVRects();
        int id = 0;
        
        int found = letters.IndexOf(str[id]);
        if (found > -1)
        {
            return float.Parse(letterFactors[found], System.Globalization.CultureInfo.InvariantCulture);
        }

        return 0;

    }

    public override float[] getRectUV(int id)
    {

        // Holds x, y, width and height of the cell, in that order, in the pixel units used by
        // MakeUVRects.
        float[] uvArray = new float[4];

        Rect rec = uvRects[id];

        uvArray[0] = rec.x;
        uvArray[1] = rec.y;
        uvArray[2] = rec.width;
        uvArray[3] = rec.height;

        return uvArray;

    }

    public override int[] getUVArray(string str)
    {
        int tot = str.Length;

        int[] vals = new int[tot];
        for (int i = 0; i < tot; ++i)
        {
            int found = letters.IndexOf(str[i]);
            // Characters not in letters give -1, which isValid rejects.
            vals[i] = found;
        }

        return vals;
    }

    public override UVQuad getLetterQuad(string str)
    {

        int i = 0 ;

      
            // Only the first character is used. The result is null when that character is not in
            // letters.
            int found = letters.IndexOf(str[i]);
            if (found > -1)
            {
                return uvQuads[found];
            }
            else return null;
        
    }

    public override UVQuad[] getLetterQuads(string str)
    {
        int tot = str.Length;

        UVQuad[] vals = new UVQuad[tot];
        for (int i = 0; i < tot; ++i)
        {
            int found = letters.IndexOf(str[i]);
            // Unknown characters leave a null slot at their position, so the result always has
            // str.Length entries.
            vals[i] = (found > -1) ? uvQuads[found] : null;
        }
        return vals;
    }

    public override UVQuad getQuad(int id)
    {
				forceUVRects();
        return uvQuads[id];
    }

    public virtual bool isValid(int i)
    {
        // True for 0 to letters.Length - 1, the range getUVArray gives for known characters.
        return (i >= 0 && i < letters.Length) ? true : false;
    }

}
