#region Header
/**
 * WrapperFactory.cs
 *   Delegate for creating objects that wrap JSON data
 **/
#endregion


using System;


namespace LitJson
{
    /// <summary>
    /// Each call supplies a new IJsonWrapper to hold JSON data.
    /// </summary>
    public delegate IJsonWrapper WrapperFactory (); 
}
