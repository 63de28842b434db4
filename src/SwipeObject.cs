/*
 * Turns each touch phase from the InteractionObject base into a SendMessage to target, such as
 * onBeginTouch or onMoveTouch, and passes this object, whose evt field holds the latest
 * ProxyTouch.
 */
using UnityEngine;

[System.Serializable]
public class SwipeObject : InteractionObject {
	
	public override void beginTouch( ProxyTouch _evt ) {
		evt = _evt;
		// evt is set before the message so the handler reads the current touch;
		// DontRequireReceiver means a target without the handler raises no error.
		target.SendMessage("onBeginTouch",this,SendMessageOptions.DontRequireReceiver);
	}
	 
	public override void lostTouch( ProxyTouch _evt ){
		evt = _evt;
		target.SendMessage("onLostTouch",this,SendMessageOptions.DontRequireReceiver);
	}
	
	public override void moveTouch( ProxyTouch _evt ) {
		evt = _evt;
		target.SendMessage("onMoveTouch",this,SendMessageOptions.DontRequireReceiver);
	}
	
	public override void stationaryTouch( ProxyTouch _evt ) {
		evt = _evt;
		target.SendMessage("onStationaryTouch",this,SendMessageOptions.DontRequireReceiver);
	}
	
	public override void endTouch(ProxyTouch _evt ) {
		evt = _evt;
		target.SendMessage("onEndTouch",this,SendMessageOptions.DontRequireReceiver);
	}
	
	public override void cancelTouch( ProxyTouch _evt ) {
		evt = _evt;
		target.SendMessage("onCancelTouch",this,SendMessageOptions.DontRequireReceiver);
	}
	 
	public override void clearUpTouch(){
		// clearUpTouch gets no event, so evt keeps the last touch it was given.
		target.SendMessage("onClearUpTouch",this,SendMessageOptions.DontRequireReceiver);
	}
}
