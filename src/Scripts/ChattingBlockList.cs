/*
 * Keeps an in-memory list of blocked chat names and mirrors it in chattingblocklist.txt under the
 * user data path. ReadFile loads the file into the list. AddName appends one line to the file, and
 * DeleteName rewrites the whole file from the list. Both post a system message to the chatting
 * scene. One instance is found or created on first access and is kept across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class ChattingBlockList : MonoBehaviour
{
    private static ChattingBlockList _instance;

    public static ChattingBlockList Instance
    {
        get
        {
            // If no instance exists in the scene, the getter creates a new GameObject, so it never
            // returns null.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(ChattingBlockList)) as ChattingBlockList;

                if(_instance == null)
                {
                    GameObject obj = new GameObject("ChattingBlockList");
                    _instance = obj.AddComponent<ChattingBlockList>();
                }
            }
            return _instance;
        }
    }

    List<string> BlockList = new List<string>();

    void Awake()
    {
        // Keeps the list alive across scene changes, because between file writes it is held only
        // in memory.
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Uses a linear scan with exact string equality, so case and spacing must match.
    /// </summary>
    public bool FindName(string name)
    {
        for (int i = 0; i < BlockList.Count; i++)
        {
            if (BlockList[i] == name)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Empty names and the player's own nickname are never reported as blocked, even if they are in
    /// the list.
    /// </summary>
    public bool CheckBlockName(string name)
    {
        if (string.IsNullOrEmpty(name))
            return false;

        if (PlayerPawn.Instance.MyNickName == name)
        {
            return false;
        }

        return FindName(name);
    }

    //false : Already Exist
    public bool AddName(string name)
    {
        // Returns false without announcing or saving when the name is the player's own or is
        // already listed.
        if (PlayerPawn.Instance.MyNickName == name)
        {
            return false;
        }

        if (FindName(name) == true)
        {
            return false;
        }

        BlockList.Add(name);

        string BlockString = RPGMLocalization.instance.Get(0, "STR_MSG_CHAT_BLOCK");        //{0}님이 블록리스트에 추가 됐습니다.
        SceneManager.Instance.ChattingSceneObj.GetComponent<ChattingScene>().AddChattingString(null, string.Format(BlockString, name), EChattingType.ECT_SYSTEM_MESSAGE, "[583f81]");

        // Appending one line is enough here because the file already matched the list before this
        // name was added.
        SaveName(name);

        return true;
    }

    public bool DeleteName(string name)
    {
        for (int i = 0; i < BlockList.Count; i++)
        {
            if (BlockList[i] == name)
            {
                // The method returns right after this removal, so changing the list inside the
                // loop does not skip or repeat entries.
                BlockList.Remove(BlockList[i]);
                
                string BlockString = RPGMLocalization.instance.Get(0, "STR_MSG_CHAT_BLOCKCANCEL");       //{0}님이 블록리스트에서 해제 됐습니다.
                SceneManager.Instance.ChattingSceneObj.GetComponent<ChattingScene>().AddChattingString(null, string.Format(BlockString, name), EChattingType.ECT_SYSTEM_MESSAGE, "[583f81]");

                // A removal cannot be done by appending, so the file is rebuilt from the whole
                // remaining list.
                SaveAllFile();

                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Packs the names, each followed by a space, into chat lines of at most 36 characters. For
    /// names of 20 and 17 characters, the line "name1 " is 21 characters and adding 18 more gives
    /// 39. The first line is posted and the second name starts a new line, which is posted because
    /// it is the last. An empty list posts nothing.
    /// </summary>
    public void GetBlockList()
    {
        string tString = string.Empty;

        for (int i=0; i<BlockList.Count; i++)
        {
            string temptempString;

            temptempString = tString;
            temptempString += BlockList[i] + " ";
            if (temptempString.Length > 36)
            {
                if (tString != string.Empty)
                    SceneManager.Instance.ChattingSceneObj.GetComponent<ChattingScene>().AddChattingString(null, tString, EChattingType.ECT_SYSTEM_MESSAGE, "[583f81]");
                tString = BlockList[i] + " ";
                if (i == (BlockList.Count - 1))
                    SceneManager.Instance.ChattingSceneObj.GetComponent<ChattingScene>().AddChattingString(null, tString, EChattingType.ECT_SYSTEM_MESSAGE, "[583f81]");
            }
            else
            {
                tString = tString + BlockList[i] + " ";
                if (i == (BlockList.Count - 1))
                {
                    SceneManager.Instance.ChattingSceneObj.GetComponent<ChattingScene>().AddChattingString(null, tString, EChattingType.ECT_SYSTEM_MESSAGE, "[583f81]");
                }
            }
        }
    }

    private void SaveName(string name)
    {
        // The second argument, true, opens the file in append mode.
        StreamWriter streamWriter = new StreamWriter(FileUtility.GetStreamFilePathUserData() + "chattingblocklist.txt", true, System.Text.Encoding.UTF8);
        if (streamWriter != null)
        {
            streamWriter.WriteLine(name);
            streamWriter.Close();
        }
    }

    private void SaveAllFile()
    {
        // The second argument, false, overwrites the file so that it holds exactly the current
        // list.
        StreamWriter streamWriter = new StreamWriter(FileUtility.GetStreamFilePathUserData() + "chattingblocklist.txt", false, System.Text.Encoding.UTF8);
        if (streamWriter != null)
        {
            for (int i = 0; i < BlockList.Count; i++)
            {
                streamWriter.WriteLine(BlockList[i]);
            }
            
            streamWriter.Close();
        }
    }

    public void ReadFile()
    {
        StreamReader streamReader = FileUtility.GetFileStreamReaderUserData("chattingblocklist.txt");
        string tLine;   
        // Only the text before the first tab on each line is kept, and lines whose first field is
        // empty are skipped. Entries are added to whatever the list already holds.
        char[] separator = { '\t' };
    
        if (streamReader != null)
        {
            while (false == streamReader.EndOfStream)
            {
                tLine = streamReader.ReadLine();
                string[] tArray = tLine.Split(separator);
                if (tArray[0] != string.Empty)
                {
                    BlockList.Add(tArray[0]);
                }
            }
            
            streamReader.Close();
        }
    }
}
