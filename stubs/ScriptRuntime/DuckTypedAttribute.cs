// Stand-in for Boo.Lang.DuckTypedAttribute (marks a UnityScript member as late bound): a marker with no effect.
using System;

namespace Boo.Lang
{
    [AttributeUsage(AttributeTargets.All)]
    public class DuckTypedAttribute : Attribute
    {
        public DuckTypedAttribute()
        {
        }
    }
}
