#region Header
/**
 * Condition.cs
 * The various states the JSON reader and writer can be in
 **/
#endregion

namespace LitJson {
	internal enum Condition {
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}
}
