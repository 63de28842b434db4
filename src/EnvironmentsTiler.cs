/*
 * Fakes an endless landscape by keeping four copies of one terrain tile around the buggy.
 * Initialize clones centerLandscape three times, each with a collider-free copy of extraBits.
 * EnvironmentUpdate recentres the main tile when the buggy passes its edge and puts the three
 * clones on the buggy's side as forward, corner and side. Each free pickup is then moved to the
 * copy of its stored spot closest to the buggy. setNewRandomLocation drops an object onto the
 * ground of the main tile and stores its offset.
 */
using System;
using UnityEngine;

[Serializable]
public class EnvironmentsTiler : MonoBehaviour
{
    public LandScapeController centerLandscape;
    public BuggyController buggyController;
    public bool useTiling;
    private LandScapeController[] landscapes;
    /// <summary>
    /// Tile edge length in world units; neighbouring tiles sit this far apart on x and z.
    /// </summary>
    public float displacement;
    public Transform extraBits;
    public EnvironmentsTiler()
    {
        useTiling = true;
        displacement = 1088.487f;
    }

    public virtual void Initialize()
    {
        // Without a centre tile or a buggy, tiling stays off and EnvironmentUpdate does nothing.
        if (centerLandscape == null) useTiling = false;
        buggyController = (BuggyController)FindObjectOfType(typeof(BuggyController));
        if (buggyController == null) useTiling = false;
        // extraBits is used before the useTiling check, so it must be assigned even when tiling is
        // off.
        GameObject extraBitsObject = extraBits.gameObject;
        GameObject tileExtras = null;
        if (useTiling)
        {
            Vector3 newPosition = default(Vector3);
            // Slot 0 is forward (+z), slot 1 the corner (+x,+z) and slot 2 the side (+x).
            // EnvironmentUpdate later flips them to whichever side the buggy is on.
            landscapes = new LandScapeController[3];
            newPosition = new Vector3(0, 0, displacement);
            landscapes[0] = (LandScapeController)Instantiate(centerLandscape, newPosition, centerLandscape.transform.rotation);
            landscapes[0].myLocation = LandScapePlacement.FORWARD;
            tileExtras = (GameObject)Instantiate(extraBitsObject, newPosition, extraBitsObject.transform.rotation);
            // Copies keep their visuals but lose their colliders, and any explosive pickups in
            // them are killed, so only the original extraBits can be hit.
            diableColliders(tileExtras);
            tileExtras.transform.parent = landscapes[0].transform;
            newPosition = new Vector3(displacement, 0, displacement);
            landscapes[1] = (LandScapeController)Instantiate(centerLandscape, newPosition, centerLandscape.transform.rotation);
            landscapes[1].myLocation = LandScapePlacement.CORNER;
            tileExtras = (GameObject)Instantiate(extraBitsObject, newPosition, extraBitsObject.transform.rotation);
            diableColliders(tileExtras);
            tileExtras.transform.parent = landscapes[1].transform;
            newPosition = new Vector3(displacement, 0, 0);
            landscapes[2] = (LandScapeController)Instantiate(centerLandscape, newPosition, centerLandscape.transform.rotation);
            landscapes[2].myLocation = LandScapePlacement.SIDE;
            tileExtras = (GameObject)Instantiate(extraBitsObject, newPosition, extraBitsObject.transform.rotation);
            diableColliders(tileExtras);
            tileExtras.transform.parent = landscapes[2].transform;
        }
    }

    public virtual Vector3 setNewRandomLocation(GameObject go)
    {
        Transform t = go.transform;
        // Uses the literal tile size, not displacement.
        float tileSize = 1088.487f;
        // x and z fall between -0.5 and 0.45 of a tile around extraBits, e.g. from -544.24 to
        // about 489.82.
        float x = UnityEngine.Random.Range(0, tileSize * 0.95f) - tileSize * 0.5f;
        float z = UnityEngine.Random.Range(0, tileSize * 0.95f) - tileSize * 0.5f;
        Vector3 raycastOrg = new Vector3(x, 1000, z) + extraBits.position;
        // Layer mask 1 limits the ray to Unity's Default layer.
        int mask = 1;
        RaycastHit hit = default(RaycastHit);
        // Casts down from 1000 units above. A hit places the object 1 unit over the ground; a miss
        // leaves it where it was.
        if (Physics.Raycast(raycastOrg, -Vector3.up, out hit, Mathf.Infinity, mask)) t.position = hit.point + new Vector3(0, 1, 0);
        else Debug.Log("Warning :: setNewRandomLocation : EnvironmentsTiler :" + raycastOrg);
        // The stored value is the position relative to extraBits, and parenting to extraBits makes
        // the object follow the tile when it recentres. The return value is always the zero
        // vector.
        go.SendMessage("StoreLoc", t.position - extraBits.position);
        t.parent = extraBits;
        return default(Vector3);
    }

    public virtual void EnvironmentUpdate(HashArray pickups)
    {
        if (useTiling)
        {
            Vector3 centerPos = default(Vector3);
            Vector3 orgDiff = default(Vector3);
            int quadX = 0;
            int quadZ = 0;
            centerPos = centerLandscape.transform.position;
            Vector3 buggyPosition = buggyController.transform.position;
            orgDiff = -centerPos + buggyPosition;
            // Recentres only when the buggy is more than half a tile plus 1 unit from centre on x
            // or z. For example, orgDiff.x of 600 exceeds 545.24, so the centre jumps +1088.487 on
            // x.
            if (orgDiff.x > displacement * 0.5f + 1 || orgDiff.z > displacement * 0.5f + 1 || orgDiff.x < -(displacement * 0.5f + 1) || orgDiff.z < -(displacement * 0.5f + 1))
            {
                int xI = 0;
                int zI = 0;
                if (orgDiff.x > 0)
                {
                    if (orgDiff.x > displacement * 0.5f) xI = 1;
                } else if (orgDiff.x < -displacement * 0.5f) xI = -1;
                if (orgDiff.z > 0)
                {
                    if (orgDiff.z > displacement * 0.5f) zI = 1;
                } else if (orgDiff.z < -displacement * 0.5f) zI = -1;
                centerLandscape.transform.position = centerLandscape.transform.position + new Vector3(displacement * xI, 0, displacement * zI);
                // extraBits follows the centre tile, carrying with it anything parented to it.
                extraBits.position = centerLandscape.transform.position;
                centerPos = centerLandscape.transform.position;
                orgDiff = -centerPos + buggyController.transform.position;
            }
            // Zero counts as negative, so the clones go to -x or -z when the buggy sits exactly on
            // the centre line.
            if (orgDiff.x > 0) quadX = 1;
            else quadX = -1;
            if (orgDiff.z > 0) quadZ = 1;
            else quadZ = -1;
            // The clones are placed on every call on the buggy's quadrant, so with the centre tile
            // they fill the 2x2 block around the buggy.
            landscapes[0].transform.position = centerPos + new Vector3(0, 0, displacement * quadZ);
            landscapes[1].transform.position = centerPos + new Vector3(displacement * quadX, 0, displacement * quadZ);
            landscapes[2].transform.position = centerPos + new Vector3(displacement * quadX, 0, 0);
            Vector3 dif = default(Vector3);
            Vector3 pickupLoc = default(Vector3);
            float minDist = default(float);
            float newDist = default(float);
            // startLoc is treated as an offset inside a tile. Each pickup is tried on the centre
            // and on the three clones, compared by squared distance to the buggy.
            for (int pI = 0; pI < pickups.length; pI = pI + 1)
            {
                // 0 means the centre tile, and 1 to 3 mean landscapes[0] to [2], hence minIndex -
                // 1 below.
                int minIndex = 0;
                TrackPickup pickup = (pickups.Get(pI) as TrackPickup);
                if (!pickup.forceLocation)
                {
                    pickupLoc = pickup.startLoc;
                    dif = -buggyPosition + (pickupLoc + centerPos);
                    minDist = dif.sqrMagnitude;
                    dif = -buggyPosition + (pickupLoc + landscapes[0].transform.position);
                    newDist = dif.sqrMagnitude;
                    if (newDist < minDist)
                    {
                        minIndex = 1;
                        minDist = newDist;
                    }
                    dif = -buggyPosition + (pickupLoc + landscapes[1].transform.position);
                    newDist = dif.sqrMagnitude;
                    if (newDist < minDist)
                    {
                        minIndex = 2;
                        minDist = newDist;
                    }
                    dif = -buggyPosition + (pickupLoc + landscapes[2].transform.position);
                    newDist = dif.sqrMagnitude;
                    if (newDist < minDist)
                    {
                        minIndex = 3;
                        minDist = newDist;
                    }
                    Vector3 newLoc = default(Vector3);
                    // The centre copy is measured from extraBits, which recentring keeps on the
                    // centre tile's position.
                    if (minIndex == 0) newLoc = extraBits.position + pickupLoc;
                    else {
                        int tileIndex = minIndex - 1;
                        newLoc = landscapes[tileIndex].transform.position + pickupLoc;
                    }
                    pickup.transform.position = newLoc;
                } else pickup.enforceLocation();
            }
        }
    }

    /// <summary>
    /// Destroys every Collider under go, on active children only, and first kills any
    /// ExplosivePickup on the collider's GameObject.
    /// </summary>
    public virtual void diableColliders(GameObject go)
    {
        Collider c = default(Collider);
        ExplosivePickup explosive = default(ExplosivePickup);
        int i = 0;
        Component[] colliders = go.GetComponentsInChildren(typeof(Collider));
        for (int icnt = colliders.Length; i < icnt; i = i + 1)
        {
            c = (Collider)colliders[i];
            explosive = (ExplosivePickup)c.gameObject.GetComponent(typeof(ExplosivePickup));
            if (explosive) explosive.kill();
            Destroy(c);
        }
    }
}
