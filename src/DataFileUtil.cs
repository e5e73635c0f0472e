/*
 * Saves and loads data as XML text. SerializeObject and DeserializeObject turn an object of a
 * given type into a string and back with XmlSerializer. The other methods check for a file at a
 * path, read it whole and write it whole.
 */
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// 存档文件读写：XmlSerializer与字符串互转，文件直接读写
/// </summary>
public class DataFileUtil
{
	public bool hasFile(string path)
	{
		return File.Exists(path);
	}

	public string LoadXML(string path)
	{
		return File.ReadAllText(path);
	}

	public void CreateXML(string path, string text)
	{
		string dir = Path.GetDirectoryName(path);
		// A bare file name has no directory part, so no directory is created and the file is
		// written relative to the working directory.
		if (!string.IsNullOrEmpty(dir))
			Directory.CreateDirectory(dir);
		File.WriteAllText(path, text);
	}

	public string SerializeObject(object obj, System.Type type)
	{
		XmlSerializer xs = new XmlSerializer(type);
		using (StringWriter writer = new StringWriter())
		{
			xs.Serialize(writer, obj);
			return writer.ToString();
		}
	}

	public object DeserializeObject(string text, System.Type type)
	{
		XmlSerializer xs = new XmlSerializer(type);
		using (StringReader reader = new StringReader(text))
		{
			return xs.Deserialize(reader);
		}
	}
}
