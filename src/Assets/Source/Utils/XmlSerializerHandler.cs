/*
 * Generic helpers that turn an object of type T into XML and back, through a TextWriter, file,
 * stream, reader or string. Every method swallows exceptions, so a save reports failure as false
 * and a load returns null.
 */
using System.Xml.Serialization;
using System.IO;

public class XmlSerializerHandler<T> where T : class
{
	// XML 형식으로 변환하여 저장하는 함수
	public static bool SaveToXML(TextWriter writer, T data)
	{		
		try
		{
			XmlSerializer xmlSerial = new XmlSerializer(typeof(T));
			xmlSerial.Serialize(writer, data);
		}
		catch 
		{
			return false;
		}

		return true;
	}

	// XML 형식으로 변환하여 파일에 저장하는 함수
	public static bool SaveToXML(string filename, T data)
	{		
		try
		{
			XmlSerializer xmlSerial = new XmlSerializer(typeof(T));

			using (TextWriter writer = new StreamWriter(filename))
			{
				xmlSerial.Serialize(writer, data);
			}
		}
		catch 
		{ 
			return false;
		}

		return true;
	}

	// XML 형식으로 스트림으로부터 읽어 오는 함수
	public static T LoadFromXML(Stream stream)
	{
		try
		{
			XmlSerializer	xmlSerial = new XmlSerializer(typeof(T));
			return	(T)xmlSerial.Deserialize(stream);
		}
		catch
		{
			return null;
		}
	}

	public static T LoadFromXML(TextReader reader)
	{
		try
		{
			XmlSerializer xmlSerial = new XmlSerializer(typeof(T));
			return (T)xmlSerial.Deserialize(reader);
		}
		catch
		{
			return null;
		}
	}

	/// <summary>
	/// A missing file returns null before a serializer is built; the file is opened read-only with
	/// read sharing, so other readers may keep it open.
	/// </summary>
	public static T LoadFromXML(string filename)
	{
		if(File.Exists(filename) == false)
		{
			return null;
		}

		try
		{
			XmlSerializer xmlSerial = new XmlSerializer(typeof(T));

			using (FileStream stream = new FileStream(filename,
				FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				return (T)xmlSerial.Deserialize(stream);
			}
		}
		catch
		{
		}

		return null;
	}

	/// <summary>
	/// Returns the XML text, or null when serialization fails.
	/// </summary>
	public static string SaveToString(T data)
	{
		TextWriter writer = new StringWriter();
		if (SaveToXML(writer, data) == false)
		{
			return null;
		}

		return writer.ToString();
	}

	/// <summary>
	/// Malformed XML, XML not holding a T, and a null text, whose StringReader exception is caught
	/// here, all yield null.
	/// </summary>
	public static T LoadFromString(string text)
	{
		try
		{
			using (TextReader reader = new StringReader(text))
			{
				return LoadFromXML(reader);
			}
		}
		catch
		{
		}

		return null;
	}
}
