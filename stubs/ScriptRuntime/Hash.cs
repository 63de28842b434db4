// Stand-in for Boo.Lang.Hash (the Boo runtime's hash table that UnityScript's {} literals make): a Hashtable.
using System;
using System.Collections;

namespace Boo.Lang
{
    [Serializable]
    public class Hash : Hashtable
    {
        public Hash()
        {
        }
    }
}
