/*
 * A list stored in a Hashtable under the keys "id_0", "id_1" and so on, with length as the next
 * free index. RemoveAt renumbers later keys down so indexes stay contiguous, and Contains, Remove
 * and ShuffleArray are built on Get and RemoveAt.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HashArray {
   
	public int length;
	public Hashtable data;
	
	public HashArray(){
		data = new Hashtable();
		length = 0;                 
	}
	
	public virtual void Add (object item){
		// this assumes an index is being defined by length
		data.Add("id_"+length, item);
		// Keys must run from id_0 to id_(length-1), since Hashtable.Add throws if the key already
		// exists.
		length++;
	}
	
	[Boo.Lang.DuckTyped()]
	public virtual object Get (int i) {
		// Indexes at or past length give null, e.g. with length 3, Get(3) returns null.
		if (length <= i) return null;
		return data["id_"+i];		
	}
	
	public virtual void Clear (){
		data.Clear();
		length = 0;
	}
	
	public virtual bool Contains(object item){
		bool result = false;
		for (int i=0; i<length; i++){				
			if (object.Equals(Get(i), item)){
				result = true;
			}
		}
		return result;
	}
	
	public virtual void Remove(object item){
		// Keeps the last matching index, so only the final duplicate is removed; with no match
		// nothing changes.
		int removeIndex = -1;
		for (int i=0; i<length; i++){				
			if (object.Equals(Get(i), item)){
				removeIndex = i;
			}
		}
		if (removeIndex >= 0) RemoveAt(removeIndex);
	}
	
	public virtual void RemoveAt (int r){
		// this removes and recompresses the array
		data.Remove("id_"+r);
		// Keys above r each move down one, e.g. removing 1 from id_0..id_3 moves id_2 to id_1,
		// then id_3 to id_2; ascending order keeps each target key free.
		for (int j=0; j<length; j++){
			if (j > r){
				// collaspse the index
				string oldKey = "id_"+j;
				int newId = j-1;
				string key = "id_"+newId;
				object o = data[oldKey];
				data.Add(key,o);				
				data.Remove(oldKey);	
			}
		}
		length--;
	}
	
	public virtual void ShuffleArray (){
		HashArray shuffle = new HashArray();
		int c = length;
		for (int i=0; i<c; i++){
			// The range shrinks as items are removed, so each item is picked once before this list
			// is refilled in the new order.
			int rndIndex = Random.Range(0, length);
			shuffle.Add ( Get (rndIndex));
			RemoveAt (rndIndex);
		}
		this.Clear();
		for (int j=0; j<shuffle.length; j++){
			this.Add(shuffle.Get (j));	
		}
		shuffle.Clear();
	}	
}
