/*
 * Records the four vertex indices and the normal indices of one track quad.
 */
using UnityEngine;

[System.Serializable]
public class SegmentDefinition  {
	
	public int[] normalids;
	public int A;
	public int B = 1;
	public int C = 2;
	public int D = 3;
	
}
