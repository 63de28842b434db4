/*
 * Routes screen touches to objects in the scene, handling each frame's ProxyTouch array by phase.
 * A Began touch raycasts from this object's camera and, through grabThisObject and the
 * performPickUp reply, creates an InteractionObject for the hit object. Later phases of the same
 * finger go to the InteractionObjects with that fingerId, and Ended or Canceled removes them. A
 * moving finger with no interaction becomes a swipe on swipeController, and touches that nothing
 * handles are returned to the caller.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RayCastManager : MonoBehaviour
{
    public string[] particleGroup;

    public GameObject dragObject;

    private ProxyTouch currentTouch;

    /// <summary>
    /// Passed as the layer mask to Physics.Raycast, so only objects on layers whose bits are set
    /// here can be grabbed; zero hits nothing.
    /// </summary>
    public int layerMask;

    public Vector3 hitPosition;

    public Vector3 hitNormal;

    public UnityScript.Lang.Array interactionObjects;

    public bool useScreenSwipes;

    public GameObject swipeController;

    public RayCastManager()
    {
        this.interactionObjects = new UnityScript.Lang.Array();
        this.hitPosition = new Vector3(0f, 0f, 0f);
        // Default up normal, replaced by the surface normal of each grab ray hit.
        this.hitNormal = new Vector3(0f, 1f, 0f);
        this.useScreenSwipes = true;
    }

    public virtual void Start()
    {
        // Replaces any inspector-set particleGroup with a new two-element array.
        this.particleGroup = new string[2];
        this.particleGroup[0] = string.Empty;
        this.particleGroup[1] = string.Empty;
    }

    public virtual ProxyTouch[] updateTouch()
    {
        // Only real touches feed this overload; the manager's mouse synthesis is not used here.
        ProxyTouch[] touches = ProxyTouchManager.DefaultManager().touches();
        return this.updateTouch(touches);
    }

    public virtual ProxyTouch[] updateTouch(ProxyTouch[] theTouches)
    {
        int index = 0;
        int count = 0;
        int position = 0;
        InteractionObject interaction = null;
        int touchCount = theTouches.Length;
        // With no touches at all, each interaction gets clearUpTouch and is dropped; removing
        // index 0 count times empties the list.
        if (touchCount == 0)
        {
            count = this.interactionObjects.length;
            position = 0;
            for (index = 0; index < count; index++)
            {
                interaction = this.interactionObjects[position] as InteractionObject;
                interaction.clearUpTouch();
                this.interactionObjects.RemoveAt(position);
            }
        }
        HashArray unhandled = new HashArray();
        if (touchCount > 0)
        {
            for (int j = 0; j < theTouches.Length; j++)
            {
                ProxyTouch touch = theTouches[j];
                bool handled = false;
                switch (touch.phase)
                {
                // True whenever the ray hits something on layerMask, even if the hit object does
                // not answer grabThisObject.
                case ProxyTouchPhase.Began:
                    handled = this.rayGrabItem(touch);
                    break;
                case ProxyTouchPhase.Moved:
                {
                    bool found = false;
                    // The loop does not stop at the first match, so each interaction with this
                    // fingerId gets the move.
                    for (index = 0; index < this.interactionObjects.length; index++)
                    {
                        interaction = this.interactionObjects[index] as InteractionObject;
                        if (interaction.fingerId == touch.fingerId)
                        {
                            found = true;
                            if (interaction.useCollider)
                            {
                                // A collider-tracked interaction whose ray no longer hits its own
                                // collider gets lostTouch but stays in the list, so it still
                                // receives the later Ended or Canceled.
                                if (this.checkItem(touch, interaction))
                                {
                                    interaction.moveTouch(touch);
                                }
                                else
                                {
                                    MonoBehaviour.print("lost the touch " + UnityEngine.Random.Range(0, 99999));
                                    interaction.lostTouch(touch);
                                }
                            }
                            else
                            {
                                interaction.moveTouch(touch);
                            }
                            handled = true;
                        }
                    }
                    // A moving finger that holds nothing is offered to swipe handling, and it
                    // counts as handled even when no swipe object is made.
                    if (!found)
                    {
                        this.makeSwipeObject(touch);
                        handled = true;
                    }
                    break;
                }
                case ProxyTouchPhase.Stationary:
                    // A stationary finger with no interaction is left unhandled and returned.
                    for (index = 0; index < this.interactionObjects.length; index++)
                    {
                        interaction = this.interactionObjects[index] as InteractionObject;
                        if (interaction.fingerId == touch.fingerId)
                        {
                            interaction.stationaryTouch(touch);
                            handled = true;
                        }
                    }
                    break;
                case ProxyTouchPhase.Ended:
                    count = this.interactionObjects.length;
                    position = 0;
                    // count is fixed before any removal and position advances only past kept
                    // entries, so each original entry is checked once. E.g. with [A(f0), B(f1),
                    // C(f0)] and finger 0 ending, A is removed at 0, B is kept and position moves
                    // to 1, then C is removed at 1, leaving [B].
                    for (index = 0; index < count; index++)
                    {
                        interaction = this.interactionObjects[position] as InteractionObject;
                        if (touch.fingerId == interaction.fingerId)
                        {
                            interaction.endTouch(touch);
                            this.interactionObjects.RemoveAt(position);
                            handled = true;
                        }
                        else
                        {
                            position++;
                        }
                    }
                    break;
                case ProxyTouchPhase.Canceled:
                    count = this.interactionObjects.length;
                    position = 0;
                    for (index = 0; index < count; index++)
                    {
                        interaction = this.interactionObjects[position] as InteractionObject;
                        if (touch.fingerId == interaction.fingerId)
                        {
                            interaction.cancelTouch(touch);
                            this.interactionObjects.RemoveAt(position);
                            handled = true;
                        }
                        else
                        {
                            position++;
                        }
                    }
                    break;
                }
                if (!handled)
                {
                    unhandled.Add(touch);
                }
            }
            // Drops interactions marked isFinished and keeps the others in order.
            position = 0;
            for (index = 0; index < this.interactionObjects.length; index++)
            {
                interaction = this.interactionObjects[position] as InteractionObject;
                if (interaction.isFinished)
                {
                    this.interactionObjects.RemoveAt(position);
                }
                else
                {
                    position++;
                }
            }
        }
        // Touches that no branch handled, such as a Began whose ray hit nothing or a Null phase,
        // are returned in their input order.
        int length = unhandled.length;
        ProxyTouch[] result = new ProxyTouch[length];
        for (index = 0; index < length; index++)
        {
            result[index] = unhandled.Get(index) as ProxyTouch;
        }
        unhandled.Clear();
        return result;
    }

    public virtual void checkButtonsPress(ProxyTouch evt)
    {
    }

    public virtual void processTouch(ProxyTouch evt)
    {
    }

    public virtual void makeSwipeObject(ProxyTouch evt)
    {
        if (this.swipeController != null)
        {
            Vector2 deltaPosition = evt.deltaPosition;
            // Only a finger that actually moved this frame starts a swipe. The swipe interaction
            // skips collider checks and sends onBeginTouch to swipeController right away.
            if (deltaPosition.magnitude > 0f)
            {
                InteractionObject newObject = new InteractionObject();
                newObject.createIO(evt.fingerId, this.swipeController);
                newObject.useCollider = false;
                newObject.beginTouch(evt);
                this.interactionObjects.Add(newObject);
                MonoBehaviour.print("swipe detected");
            }
        }
    }

    public virtual void performPickUp(GameObject target)
    {
        InteractionObject newObject = new InteractionObject();
        // Reads the touch and hit data that rayGrabItem stored just before its SendMessage.
        // SendMessage runs the receiver immediately, so these values still belong to the same
        // touch.
        newObject.createIO(this.currentTouch.fingerId, target);
        newObject.touchNormal = this.hitNormal;
        newObject.touchPosition = this.hitPosition;
        newObject.beginTouch(this.currentTouch);
        this.interactionObjects.Add(newObject);
    }

    public virtual bool checkItem(ProxyTouch evt, InteractionObject io)
    {
        // this.camera is the Camera component on this GameObject, and the ray is tested only
        // against the interaction's own collider, not the whole scene.
        Ray ray = this.camera.ScreenPointToRay(evt.position);
        RaycastHit raycastHit = default(RaycastHit);
        return io.coll.Raycast(ray, out raycastHit, float.PositiveInfinity);
    }

    public virtual bool rayGrabItem(ProxyTouch evt)
    {
        Ray ray = this.camera.ScreenPointToRay(evt.position);
        RaycastHit raycastHit = default(RaycastHit);
        if (Physics.Raycast(ray, out raycastHit, float.PositiveInfinity, this.layerMask))
        {
            this.currentTouch = evt;
            this.hitPosition = raycastHit.point;
            this.hitNormal = raycastHit.normal;
            // The hit object is passed this manager's GameObject so that it can send performPickUp
            // back.
            raycastHit.collider.gameObject.SendMessage("grabThisObject", this.gameObject, SendMessageOptions.DontRequireReceiver);
            return true;
        }
        return false;
    }

    public virtual void Main()
    {
    }
}
