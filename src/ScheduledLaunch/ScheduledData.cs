/*
 * Holds three values that are serialized as XML in the namespace set by the attributes; both times
 * are kept as plain strings rather than parsed dates.
 */
namespace ScheduledLaunch
{
	/// <summary>
	/// XML data structure
	/// </summary>
	[System.Xml.Serialization.XmlRoot(Namespace="http://www.vendor.example/schemas/imaging/pls/dev/1.0",
		 IsNullable=false)]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/schemas/imaging/pls/dev/1.0")]
	public class ScheduledData
	{
		public string LaunchTime;
		public string LastLaunched;
		public bool DontRemind;
	}
}
