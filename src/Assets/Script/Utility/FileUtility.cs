/*
 * Resolves platform-specific folders for bundled and user data, opens UTF-8 readers and writers on
 * them, and on mobile copies game data out of an asset bundle. PrepareGameFiles writes to the
 * user-data folder, which on Android is also the folder GetStreamFilePath reads from.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.IO;
using zlib;

public class FileUtility
{
	/// <summary>
	/// Every branch ends the path with '/', so callers append a relative file name directly.
	/// </summary>
	public static string GetStreamFilePath()
	{
		string StreamPath;

		/* iOS Device */ 
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
            StreamPath = Application.dataPath + "/Raw/";
        }
		/* Android Device */ 
		else if(Application.platform == RuntimePlatform.Android )
		{
			StreamPath = Application.persistentDataPath + "/";
		}

		/* All Other Device */ 
		else
		{
			StreamPath = Application.dataPath + "/StreamingAssets/";
		}

		return StreamPath;
	}

	public static string GetStreamFilePathUserData()
	{
		string StreamPath;
		
		/* Android Device */ 
		if(Application.platform == RuntimePlatform.Android)
		{
			StreamPath = Application.persistentDataPath + "/";
		}
		/* iOS Device */ 
		else if(Application.platform == RuntimePlatform.IPhonePlayer )
		{
			StreamPath = Application.persistentDataPath + "/";
		}
		
		/* All Other Device */ 
		else
		{
			StreamPath = Application.dataPath + "/StreamingAssets/";
		}
		
		return StreamPath;
	}

	/// <summary>
	/// Any failure to open becomes a null return instead of an exception; a returned reader is the
	/// caller's to dispose.
	/// </summary>
	public static StreamReader GetFileStreamReader(string InFilePath)
	{
		string StreamPath = GetStreamFilePath();
		StreamReader Reader;

		try
		{
			Reader = new StreamReader (StreamPath+InFilePath, Encoding.UTF8);
		}
		catch
		{
			return null;
		}

		return Reader;
	}
	
		
	/// <summary>
	/// Existence is checked first, and the open is still guarded for other failures.
	/// </summary>
	public static StreamReader GetFileStreamReaderUserData(string InFilePath)
	{
		string StreamPath = GetStreamFilePathUserData();
		StreamReader Reader;
		if(!System.IO.File.Exists(StreamPath+InFilePath))
		{
			Debug.Log("## return null");
			return null;
		}
		try
		{
			Reader = new StreamReader (StreamPath+InFilePath, Encoding.UTF8);
		}
		catch
		{
			return null;
		}
		return Reader;
	}
	
	/// <summary>
	/// Creates or overwrites the file because append is false; the folder must already exist, and
	/// errors are logged and returned as null.
	/// </summary>
	public static StreamWriter GetFileStreamWriter(string InFilePath)
	{
		string StreamPath = GetStreamFilePathUserData();
		StreamWriter Writer;
		try
		{
			Writer = new StreamWriter (StreamPath+InFilePath, false, Encoding.UTF8);
		}
		catch (System.Exception e)
		{
			Debug.LogError(e.Message);
			return null;
		}
		return Writer;
	}

    /// <summary>
    /// Strips folder and extension: "XmlData/Quest.xml" gives "Quest". A path ending in '/' gives
    /// an empty string; a name with no '.' makes LastIndexOf return -1 and Substring throw.
    /// </summary>
    static string ExtractFileName(string FilePath)
    {
        if (FilePath.Trim().EndsWith("/"))
        {
            return string.Empty; // consider it's a directory path.
        }

        int PathSeperator = FilePath.LastIndexOf('/');
        string FileName;
        if (PathSeperator == -1)
        {
            FileName = FilePath;
        }
        else
        {
            FileName = FilePath.Substring(PathSeperator + 1);
        }

        PathSeperator = FileName.LastIndexOf('.');
        return FileName.Substring(0, PathSeperator);
    }



	public static void PrepareGameFiles()
	{
        // Copies nothing on other platforms, or when asset bundles are not in use.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (AssetBundleManager.Instance.IsUseAssetBundle() == false)
                return;
        
            List<string> FilesToBeCopied = new List<string>();
            FilesToBeCopied.Add("CardList.bytes");
			foreach(string FilePath in DatabaseReader.DATA_FILE_NAMES)
            {
                FilesToBeCopied.Add("XmlData/"+FilePath);
            }

            // Both folders are created first because WriteAllBytes does not create directories.
            string destinationPath = GetStreamFilePathUserData();
            if(false == Directory.Exists(destinationPath))
            {
				System.IO.Directory.CreateDirectory(destinationPath);
            }

			if(false == Directory.Exists(destinationPath+"/XmlData"))
			{
				System.IO.Directory.CreateDirectory(destinationPath+"/XmlData");
			}

            AssetBundle assetBundle = AssetBundleManager.Instance.GetAssetBundle("GameData");
            foreach (string filePath in FilesToBeCopied)
            {
                string FileName = ExtractFileName(filePath);
                // Assets are looked up by bare name with no folder or extension; names with no
                // asset are skipped.
                TextAsset loadedAsset = assetBundle.Load(FileName, typeof(TextAsset)) as TextAsset;

                if (loadedAsset == null)
                {
                    continue;
                }

				// Keeps the relative path, XmlData/ prefix included, and overwrites any earlier
				// copy.
				System.IO.File.WriteAllBytes(destinationPath + filePath, loadedAsset.bytes );
            }
        }
	}
}
