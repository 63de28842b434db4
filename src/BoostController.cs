/*
 * Drives a spinning, scaling two-core boost effect that is shown and hidden on request. Start
 * records each core's authored scale, shrinks both cores to 0.01 and turns every child renderer
 * off. showBoost turns the renderers on, starts an elastic tween-in and registers the object with
 * UpdateCenter. hideBoost schedules disableRender one second later and starts a shrinking
 * tween-out. Each tween's duration is scaled by how far the opposite tween had run, so a quick
 * show-hide-show stays short.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BoostController : MonoBehaviour {
	
	public Transform targetTransform;
	public bool isVisible = false;
	
	public Transform boostInnerCore;
	public Transform boostOuterCore;
	public Material boostAnimatedMaterial;
	
	private Vector3 boostShieldScale;
	private Vector3 boostInnerCoreScale; 
	private Vector3 boostOuterCoreScale;
	private float boostScale = 0.01f;
	private bool onShow = false;
	
	
	public object renderers;
	private Transform boostTransform;
	private float largeSize = 0.2f;
	private float smallSize = 0.01f;
	
	/// <summary>
	/// 0 until the first show, 1 while tweening in (shown), 2 while tweening out (hidden).
	/// </summary>
	private int tweenState = 0;
	private float tweenScale = 0f;
	private float tweenInTime;
	private float tweenOutTime;
	private float tweenInLength = 5f;
	private float tweenOutLength = 1f;
	
	public virtual void Start () {
		tweenInTime = Time.time;
		tweenOutTime = Time.time;
		
		
		boostInnerCoreScale = boostInnerCore.localScale;
		boostOuterCoreScale = boostOuterCore.localScale;
		// Both cores begin nearly invisible; the tween-in scales them back to the values stored
		// just above.
		boostInnerCore.localScale = new Vector3(0.01f,0.01f,0.01f);
		boostOuterCore.localScale = new Vector3(0.01f,0.01f,0.01f);
		
		// The true argument includes renderers on inactive children, so all of them start hidden.
		renderers = gameObject.GetComponentsInChildren(typeof(Renderer), true);
		
		foreach (Renderer renderer in (IEnumerable)renderers){
			renderer.enabled = false;
		}
		
		boostTransform = transform;
		
	}
	
	public virtual void showBoost () {
		
		// Cancels a pending disableRender from hideBoost, so renderers that are about to go off
		// stay on.
		CancelInvoke("disableRender");
		enableRender();
		// A tween-in already running (state 1) is left alone; any other state restarts it from the
		// current scale.
		switch (tweenState){
			case 0:
				cancelTweens();
				startTweenIn();
				break;
			case 1:
				break;
			case 2:
				cancelTweens();
				startTweenIn();
				break;
		}
		
		updateBits();
		UpdateCenter.DefaultCenter().addUpdateObject(gameObject);
	}
	
	/// <summary>
	/// Scrolls the animated texture 10 units per second on y, wrapping by subtracting 1: 0.95 plus
	/// 0.1 gives 0.05.
	/// </summary>
	public virtual void performUpdate (){
		updateBits();
		float offsetY = boostAnimatedMaterial.mainTextureOffset.y;
		offsetY += (Time.deltaTime * 10);
		offsetY = (offsetY <= 1f) ? offsetY : offsetY-1f;
		
		var textureOffset = boostAnimatedMaterial.mainTextureOffset;
		textureOffset.y = offsetY;
		boostAnimatedMaterial.mainTextureOffset = textureOffset;
	}
	
	public virtual void cancelTweens () {
		iTween.Stop (boostInnerCore.gameObject);
		iTween.Stop (boostOuterCore.gameObject);
	}
	
	public virtual void startTweenIn () {
		tweenState = 1;
		tweenInTime = Time.time;
		// Elapsed time since the last hide, as a fraction of the 1 s tween-out, clamped to 0..1.
		// Showing 0.5 s after a hide gives 0.5, so the inner core takes 5*0.3*0.5 = 0.75 s;
		// showing on the same frame gives a zero-length tween.
		float percentage = ((Time.time - tweenOutTime)/tweenOutLength);
		
		if (percentage > 1){
			percentage = 1;
		}else if (percentage < 0){
			percentage = 0;
		}
		
		iTween.ScaleTo(boostInnerCore.gameObject,iTween.Hash("scale",boostInnerCoreScale,"time",tweenInLength*0.3f*percentage,"easetype","elastic"));
		iTween.ScaleTo(boostOuterCore.gameObject,iTween.Hash("scale",boostOuterCoreScale,"time",tweenInLength*0.5f*percentage,"easetype","elastic"));
	}
	
	public virtual void startTweenOut () {
		tweenState = 2;
		tweenOutTime = Time.time;
		// Same scaling against the 5 s tween-in: hiding 2.5 s after showing gives 0.5, so the
		// inner core shrinks over 0.5 s.
		float percentage = ((Time.time - tweenInTime)/tweenInLength);
		
		if (percentage > 1){
			percentage = 1;
		}else if (percentage < 0){
			percentage = 0;
		}
		
		iTween.ScaleTo(boostInnerCore.gameObject,iTween.Hash("scale",new Vector3(0.01f,0.01f,0.01f),"time",1f*percentage,"easetype","easeInBack"));
		iTween.ScaleTo(boostOuterCore.gameObject,iTween.Hash("scale",new Vector3(0.01f,0.01f,0.01f),"time",0.8f*percentage,"easetype","easeInBack"));
	}
	
	public virtual void updateBits () {
		// The outer core turns at 100 degrees per second one way and the inner at 400 the other
		// way, both about the outer core's forward axis.
		boostOuterCore.RotateAround(boostOuterCore.position, boostOuterCore.forward, -Time.deltaTime * 100);
		boostInnerCore.RotateAround(boostInnerCore.position, boostOuterCore.forward, Time.deltaTime * 400);
	}
	
	
	
	public virtual void enableRender () {
		// The onShow flag makes repeated calls cheap and keeps the two toggles paired.
		if (!onShow){
			onShow = true;
			foreach (Renderer renderer in (IEnumerable)renderers){
				renderer.enabled = true;
			}
		}
	}
	
	public virtual void disableRender () {
		// Deregisters from UpdateCenter even if the renderers were already off.
		UpdateCenter.DefaultCenter().removeUpdateObject(gameObject);
		if (onShow){
			foreach (Renderer renderer in (IEnumerable)renderers){
				renderer.enabled = false;
			}
			onShow = false;
		}
	}
	
	public virtual void hideBoost () {
		// Renderers go off 1 s later, whatever the tween state, unless showBoost comes first.
		Invoke("disableRender",1);
		// State 0 means the boost was never shown, so there is nothing to tween out.
		switch (tweenState){
			case 0:
				return;
			case 1:
				cancelTweens();
				startTweenOut();
				break;
			case 2:
				break;
		}
	}
} 
