/*
 * Keeps interface anchors at the screen edges as the aspect ratio changes. Start records the start
 * positions of the four corner anchors and the midpoints of the top and bottom edges, turns the
 * corners' colliders into triggers and applies the current screen size. Objects register through
 * addInterfaceGameObject and get parented under a corner, an edge midpoint or the center anchor,
 * so they move and scale with it. Update reapplies updatePropotions whenever Screen.width or
 * Screen.height changes. Registration has to happen before the first updatePropotions, which Start
 * triggers.
 */
using UnityEngine;
using System;

[Serializable]
public class ScaleToFitInterface : MonoBehaviour
{
	public Transform topLeft;
	public Transform topRight;
	public Transform bottomLeft;
	public Transform bottomRight;
	public Transform centerLoc;
	
	
	
	Transform leftCenter;
	Transform rightCenter;
	Transform topCenter;
	Transform bottomCenter;
	
		

	/// <summary>
	/// Both start at 0, so the first Update after Start always reapplies the proportions and then
	/// records the size.
	/// </summary>
	float lastWidth;
	float lastHeight;
	

	Vector3 topLeftStartLoc;
	Vector3 topRightStartLoc;
	Vector3 bottomLeftStartLoc;
	Vector3 bottomRightStartLoc;
	Vector3 centerTop;
	Vector3 centerBottom;
	Vector3 centerLeft;
	Vector3 centerRight;
	Vector3 centerPos;
	
	public ScaleDisplayMode displayMode = ScaleDisplayMode.PORTRAIT;
	bool hasBeenStarted = false;
	/// <summary>
	/// All four corner transforms must be assigned; centerLoc may be left empty.
	/// </summary>
	virtual public void Start(){
		topLeftStartLoc = topLeft.position;
		topRightStartLoc = topRight.position;
		bottomLeftStartLoc = bottomLeft.position;
		bottomRightStartLoc = bottomRight.position;
		
		GameObject t = null;
		Collider c = null;
		
		t = topLeft.gameObject;
		c = t.GetComponent(typeof(Collider)) as Collider;
		if (c!=null)c.isTrigger=true;
		t = topRight.gameObject;
		c = t.GetComponent(typeof(Collider)) as Collider;
		if (c!=null)c.isTrigger=true;
		t = bottomLeft.gameObject;
		c = t.GetComponent(typeof(Collider)) as Collider;
		if (c!=null)c.isTrigger=true;
		t = bottomRight.gameObject;
		c = t.GetComponent(typeof(Collider)) as Collider;
		if (c!=null)c.isTrigger=true;
		
		
		// The top and bottom midpoints are the pivots that updatePropotions stretches the corners
		// around.
		centerTop = topLeftStartLoc + ( -topLeftStartLoc + topRightStartLoc )*.5f;
		centerBottom = bottomLeftStartLoc + ( -bottomLeftStartLoc + bottomRightStartLoc )*.5f;
		centerLeft = topLeftStartLoc + ( -topLeftStartLoc + bottomLeftStartLoc )*.5f;
		centerRight = topRightStartLoc + ( -topRightStartLoc + bottomRightStartLoc )*.5f;
		
		float w  = Screen.width*1.0f;
		float h  = Screen.height*1.0f;	
		
		updatePropotions(w,h);
	
		
	}
	
	
	virtual public void createLocation(ScaleAlignment scaleAlignment){
		
		
		
	}
	
	virtual public void addInterfaceGameObject(Transform myTransform,ScaleAlignment scaleAlignment){
		
		
		Transform anchor= null;
		GameObject g;
		switch(scaleAlignment){
		case ScaleAlignment.TOPLEFT:
			anchor = topLeft;
			break;
		case ScaleAlignment.TOPRIGHT:
			anchor = topRight;
			break;
		case ScaleAlignment.CENTER:
			anchor = centerLoc;
			break;
		case ScaleAlignment.LEFTCENTER:
			// Edge-midpoint anchors are created on first request, placed halfway between two
			// corners and parented to this object, so updatePropotions can keep moving them.
			if (!leftCenter){
				g =  new GameObject("LeftCenter");
				leftCenter = g.transform;
				leftCenter.position = topLeft.position +(  -topLeft.position + bottomLeft.position)/2;
				leftCenter.parent=transform;
			}
			anchor = leftCenter;
			
			break;
			
		case ScaleAlignment.RIGHTCENTER:
			if (!rightCenter){
				g =  new GameObject("RightCenter");
				rightCenter = g.transform;
				rightCenter.position = topRight.position +(  -topRight.position + bottomRight.position)/2;
				rightCenter.parent=transform;
			}
			anchor = rightCenter;
			
			break;
			
		case ScaleAlignment.BOTTOMLEFT:
			anchor = bottomLeft;
			break;
		case ScaleAlignment.BOTTOMRIGHT:
			anchor = bottomRight;
			break;
		case ScaleAlignment.TOPCENTER:
			if (!topCenter){
				g =  new GameObject("TopCenter");
				topCenter = g.transform;
				topCenter.position = topRight.position +(  -topRight.position + topLeft.position)/2;
				topCenter.parent=transform;
			}
			anchor = topCenter;
			
			break;
		case ScaleAlignment.BOTTOMCENTER:
			if (!bottomCenter){
				g =  new GameObject("BottomCenter");
				bottomCenter = g.transform;
				bottomCenter.position = bottomRight.position +(  -bottomRight.position + bottomLeft.position)/2;
				bottomCenter.parent=transform;
			}
			anchor = bottomCenter;
			
			break;
		}
	
		
		// Once updatePropotions has run, the object is only logged and left unparented, and an
		// unmatched alignment leaves anchor null. InterfaceAlignment registers in Awake, which
		// Unity runs before any Start in a loaded scene, so it arrives in time.
		if (!hasBeenStarted){
			if (anchor){
				myTransform.parent = anchor;
			}
		}else{
			Debug.Log("WARNING: added to ScaleToFitInterface too late "+ myTransform.gameObject.name);
		}
		
	}
	
	public virtual void Update(){
		
		float w  = Screen.width*1.0f;
		float h  = Screen.height*1.0f;	
		
		if (lastHeight != h  || lastWidth != w  ){
			updatePropotions(w,h);
			lastHeight =h;
			lastWidth =w;
		}
	}

	
	virtual public  void updatePropotions(float w,float h){
		
		
		
		hasBeenStarted=true;
		
		
		
		// aspectScale compares the screen's width/height with the expected ratio. In portrait,
		// 640x960 gives 1 and changes nothing, while 768x1024 gives 1.125 and pushes the corners
		// 12.5% further out; any other displayMode keeps this portrait value.
		float aspectScale = w/h/(2f/3);// 2 over 3 is the expected portrait aspect
		
		switch(displayMode){
			
		case ScaleDisplayMode.PORTRAIT:
			aspectScale = w/h/(2f/3);
			break;
		case ScaleDisplayMode.LANDSCAPE:
			aspectScale = w/h/(3f/2);// 3 over 2 is the expected landscape aspect
			break;
		default:
			
			break;
		}
		
		
		Vector3 p;
		
		// Only x changes, and it is computed from the start positions so repeated calls do not
		// compound: a corner that started 100 units left of its edge midpoint ends up 112.5 units
		// left at aspectScale 1.125.
		p = topLeft.position;
		p.x = centerTop.x+(-centerTop.x+topLeftStartLoc.x)*aspectScale;
		topLeft.position =p;		
		p = topRight.position;		
		p.x = centerTop.x+(-centerTop.x+topRightStartLoc.x)*aspectScale;
		topRight.position =p;		
		
		
		p = bottomLeft.position;
		p.x = centerBottom.x+(-centerBottom.x+bottomLeftStartLoc.x)*aspectScale;
		bottomLeft.position =p;
		
		p = bottomRight.position;
		p.x = centerBottom.x+(-centerBottom.x+bottomRightStartLoc.x)*aspectScale;
		bottomRight.position =p;
		
		
		float sc;
		// Anchors shrink when the screen is narrower than expected but never grow: landscape
		// 1024x768 gives 0.889 for both the spread and the scale.
		sc = aspectScale<=1 ? aspectScale : 1;
		
		bottomLeft.localScale = new Vector3(sc,sc,sc);
		bottomRight.localScale= new Vector3(sc,sc,sc);
		topLeft.localScale= new Vector3(sc,sc,sc);
		topRight.localScale= new Vector3(sc,sc,sc);
		// Lazily created midpoint anchors are moved back between their shifted corners on every
		// call.
		if (leftCenter){
			leftCenter.localScale= new Vector3(sc,sc,sc);
			leftCenter.position  =   topLeft.position +(  -topLeft.position+ bottomLeft.position)*.5f;
		}
		if (rightCenter){
			rightCenter.localScale= new Vector3(sc,sc,sc);
			rightCenter.position = topRight.position +(  -topRight.position + bottomRight.position)*.5f;
		}
		if (topCenter){
			topCenter.localScale= new Vector3(sc,sc,sc);;
			topCenter.position= topRight.position +(  -topRight.position + topLeft.position)*.5f;
		}
		if (bottomCenter){
			bottomCenter.localScale= new Vector3(sc,sc,sc);;
			bottomCenter.position = bottomRight.position +(  -bottomRight.position+ bottomLeft.position)*.5f;
		}
		
		if (centerLoc)
			centerLoc.localScale= new Vector3(sc,sc,sc);;
	}
	
}
