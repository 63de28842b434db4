/*
 * A help button that, when pressed, shows an Android alert chosen by the loaded scene name: store,
 * stage select, power-ups, or the general how-to-play text. On the splash scene it is disabled:
 * its label is blanked, base Start is skipped, and presses and rollover states are ignored. In
 * other scenes, a general help press also brings up the in-game instructions overlay when an
 * instructionsController object exists. setOn and setOff swap the label between onText and offText
 * before calling the base.
 */
using System;
using UnityEngine;

[Serializable]
public class HowToPlayButton : StandardButton
{
    public TextDisplay displayText;
    public string offText;
    public string onText;
    private InGameInstructionsController instructionsController;
    private bool enableButton;
    public HowToPlayButton()
    {
        offText = "0";
        onText = "a";
        enableButton = true;
    }

    public override void Start()
    {
        GameObject controllerObject = GameObject.Find("instructionsController");
        // The overlay controller is optional; if it is not found, only the overlay step is
        // skipped.
        if (controllerObject != null) instructionsController = (InGameInstructionsController)controllerObject.GetComponent(typeof(InGameInstructionsController));
        if (Application.loadedLevelName == "DuneRiderSplash")
        {
            displayText.DrawText(string.Empty);
            enableButton = false;
        } else base.Start();
    }

    public override void doAction()
    {
        if (enableButton)
        {
            base.doAction();
            InterfaceSounds.DefaultCenter().playSmallClick();
            string levelName = Application.loadedLevelName;
            if (levelName == "DuneRiderBuyCoins") EtceteraAndroid.showAlert("Store", "If you want to unlock items faster and get more power-ups, you can buy Dune Rider coins from the store with In-App Purchases", "GOT IT!");
            else if (levelName == "DuneRiderSelectStage") EtceteraAndroid.showAlert("Stage Select", "• Choose from 6 different stages. \n• Some are more difficult than others.", "GOT IT!");
            else if (levelName == "powerUpSelectScene") EtceteraAndroid.showAlert("Power-ups", "Buy or collect power-ups in the game to help you score more points.\n• Nitros help you jump further\n• Fuel extends gameplay\n• Cogs multiply your score", "GOT IT!");
            else {
                // Repeats the splash check, so the general alert is never shown on the splash
                // scene.
                if (levelName == "DuneRiderSplash") return;
                if (instructionsController != null) instructionsController.displayImmediate();
                EtceteraAndroid.showAlert("How To Play", "• Drive using arrows and jump off dunes to score\n• Flick in the air to do stunts\n• Stuntometer bonus increases with good landings\n• Higher scores = more coins", "GOT IT!");
            }
        }
    }

    public override void setOn()
    {
        if (enableButton)
        {
            displayText.DrawText(onText);
            // Base rollover handling runs only while the button is enabled.
            base.setOn();
        }
    }

    public override void setOff()
    {
        if (enableButton)
        {
            displayText.DrawText(offText);
            base.setOff();
        }
    }
}
