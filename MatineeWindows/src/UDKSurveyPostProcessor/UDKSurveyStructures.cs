/*
 * XML-serializable data shapes: UDKSurvey is the root element named Survey and groups header,
 * locale, operating system and hardware sections with an error string, while GameOptions holds a
 * game name and three GUIDs.
 */
using System;
using System.Xml.Serialization;

namespace UDKSurveyPostProcessor
{
    [XmlRoot("Survey")]
    public class UDKSurvey
    {
        public UDKHeader UDKHeader;
        public Locale Locale;
        public OperatingSystem OperatingSystem;
        public Hardware Hardware;
		public string DataCollectionErrorString;
		
		/// <summary>
		/// Every section starts non-null and the error string starts empty, so a new survey has all
		/// its parts present before any field is filled in.
		/// </summary>
		public UDKSurvey()
        {
            UDKHeader = new UDKHeader();
            OperatingSystem = new OperatingSystem();
            Locale = new Locale();
            Hardware = new Hardware();
			DataCollectionErrorString = String.Empty;
        }
    }
  
    [XmlRoot]
    public class GameOptions
    {
        public string GameName;
        public Guid GameUniqueID;
        public Guid ModAuthorID;
        public Guid MachineUniqueID;
    }
}
