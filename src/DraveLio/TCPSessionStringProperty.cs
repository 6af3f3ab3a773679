/*
 * String-valued property: property type 1 with value type 0.
 */
namespace DraveLio
{
	public class TCPSessionStringProperty : TCPSessionProperty
	{
		public TCPSessionStringProperty(string key, string value) : base(key, value, 0, 0, false, 1, 0) {}
	}
}
