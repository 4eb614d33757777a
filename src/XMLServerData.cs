/*
 * Fills data by parsing XML, read from the assigned TextAsset when one is set, otherwise
 * downloaded from url in a coroutine, so data is not filled until the download finishes. The
 * nested classes map the XML: a Data root with a version attribute, holding Config, UnityAds and
 * per-platform enabled flags.
 */
using UnityEngine;
using System;
using System.Collections;

using System.Xml;
using System.Xml.Serialization;

using System.IO;

public class XMLServerData : MonoBehaviour {
	public string url;
	public TextAsset xmlLocalTestFile;
	private string xmlFile;
	public Data data;

	void Awake() {

		if( xmlLocalTestFile != null ) {
			DeserializeString( xmlLocalTestFile.ToString() );
		} else {
			StartCoroutine( LoadAndDeserialize() );
		}
		
	}	

	private IEnumerator LoadAndDeserialize() {

		WWW www = new WWW( url );
		yield return www;

		xmlFile = www.text;
		DeserializeString( www.text );

		yield return null;
	}

	private void DeserializeString( string s ) {
		XmlSerializer serializer = new XmlSerializer( typeof( Data ), new XmlRootAttribute( "Data" ) );

		XmlReaderSettings settings = new XmlReaderSettings();
		// With no resolver, external references in the XML such as DTDs are not fetched.
		settings.XmlResolver = null;

		data = serializer.Deserialize( XmlReader.Create( new StringReader( s ), settings ) ) as Data; 
	}
		
	#region AppData XML Structure ##############

	[XmlRoot( ElementName = "UnityAds" )]
	public class UnityAds { 
		/// <summary>
		/// A missing enabled attribute leaves the flag false.
		/// </summary>
		[XmlAttribute( AttributeName = "enabled" )]
		public Boolean Enabled { get; set; } 
		[XmlElement( ElementName = "IOS" )]
		public IOS IOS { get; set; }
		[XmlElement( ElementName = "Android" )]
		public Android Android { get; set; }
	}

	[XmlRoot( ElementName="IOS" )]
	public class IOS { 
		[XmlAttribute( AttributeName = "enabled" )]
		public Boolean Enabled { get; set; } 
	}

	/// <summary>
	/// XmlRoot applies only to a document root; inside UnityAds the element name comes from the
	/// XmlElement there.
	/// </summary>
	[XmlRoot( ElementName="IOS" )]
	public class Android { 
		[XmlAttribute( AttributeName = "enabled" )]
		public Boolean Enabled { get; set; } 
	}

	[XmlRoot( ElementName = "Config" )]
	public class Config { 
		[XmlElement( ElementName = "UnityAds" )]
		public UnityAds UnityAds { get; set; } 
	}

	[XmlRoot( ElementName = "Data" )]
	public class Data { 
		[XmlElement( ElementName = "Config" )]
		public Config Config { get; set; }

		[XmlAttribute( AttributeName = "version" )]
		public float version { get; set; }

	}
	#endregion


}
