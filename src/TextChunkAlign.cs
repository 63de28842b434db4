/*
 * Serializable enumeration of three text alignments: CENTER, LEFT and RIGHT.
 */
using System;


	[Serializable()]
	public enum TextChunkAlign
	{
		
		CENTER,
		LEFT,
		RIGHT
		
	}
