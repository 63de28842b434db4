/*
 * Gathers four directional inputs into flags that other code reads after calling
 * UpdateInteraction. Start hands the four toggle buttons to the game engine as its bump buttons.
 * In the editor, unless overrideEditor is set, arrow keys set the flags and light the matching
 * buttons. Elsewhere the flags mirror each button's isSelected state.
 */
using System;
using UnityEngine;

[Serializable]
public class CarInteraction : MonoBehaviour {
	public virtual void Start() {
		GameObject go_gameEngine = GameObject.Find("_GameEngine");
		BuggyEngine gameEngine = (BuggyEngine)go_gameEngine.GetComponent(typeof(BuggyEngine));
		bumps = new ButtonToggleControl[4];
		bumps[0] = upInput;
		bumps[1] = downInput;
		bumps[2] = leftInput;
		bumps[3] = rightInput;
		gameEngine.bumpButtons = bumps;
	}
	
	public virtual void UpdateInteraction() {
		// All flags are cleared first, so each call reflects only the current input.
		hasInteraction = false;
		leftSelected = false;
		rightSelected = false;
		upSelected = false;
		downSelected = false;
		if (Application.isEditor && !this.overrideEditor) {
			int i = 0;
			int length = this.bumps.Length;
			while (i < length) {
				// Every button is switched off on each editor call, so a released arrow key leaves
				// its button unlit.
				this.bumps[i].setOff();
				i++;
			}
			if (Input.GetKey(KeyCode.LeftArrow)) {
				leftSelected = true;
				leftInput.setOn();
			}
			if (Input.GetKey(KeyCode.RightArrow)) {
				rightSelected = true;
				rightInput.setOn();
			}
		} else {
			if (this.leftInput.isSelected) {
				leftSelected = true;
			}
			if (this.rightInput.isSelected) {
				rightSelected = true;
			}
		}
		if (Application.isEditor && !this.overrideEditor) {
			if (Input.GetKey(KeyCode.UpArrow)) {
				upSelected = true;
				upInput.setOn();
			}
			if (Input.GetKey(KeyCode.DownArrow)) {
				downSelected = true;
				downInput.setOn();
			}
		} else {
			if (this.upInput.isSelected) {
				upSelected = true;
			}
			if (this.downInput.isSelected) {
				downSelected = true;
			}
		}
		// hasInteraction is true whenever at least one direction is held.
		if (downSelected || upSelected || leftSelected || rightSelected) {
			hasInteraction = true;
		}
	}
	
	public CarInteraction() {
	}
	public bool overrideEditor;
	public ButtonToggleControl upInput;
	public ButtonToggleControl downInput;
	public ButtonToggleControl leftInput;
	public ButtonToggleControl rightInput;
	public bool leftSelected;
	public bool rightSelected;
	public bool upSelected;
	public bool downSelected;
	private ButtonToggleControl[] bumps;
	public bool hasInteraction;
}
