// Stand-in for UnityEngine.Joint and HingeJoint (the engine's body links): keeps what scripts set; no simulation.
namespace UnityEngine
{
    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 axis = Vector3.right;
        public Vector3 anchor = Vector3.zero;
    }

    public class HingeJoint : Joint
    {
    }
}
