#region Header
/**
 * PropertyMetadata.cs
 *   Stores information about a property
 **/
#endregion


using System;
using System.Reflection;


namespace LitJson
{
    /// <summary>
    /// IsField tells whether Info is treated as a field rather than as a property.
    /// </summary>
    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool       IsField;
        public Type       Type;
    }
}
