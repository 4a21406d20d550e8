/*
 * Keeps a user-data file, session.dat, that maps a server host to the guest account guid used on
 * it, one tab-separated host and guid pair per line. Every operation reads the whole file through
 * LoadConnections, changes the list in memory and writes the whole file back with SaveConnections.
 * Hosts are compared after the Connection setter has reduced a URL to its host name, so entries
 * are keyed by host alone.
 */
using System.IO;
using System.Collections.Generic;
using System;

public class Connection
{
    private String _Host;

    public String Host
    {
        get { return _Host; }
        // A parsable absolute URL is reduced to its host name, so URLs that differ only in scheme,
        // port or path share one entry. A null value is stored as the text null. A string that is
        // not an absolute URL, such as a bare host read back from the file, is kept as given.
        set
        {
            try
            {
                Uri uri = new Uri(value);
                _Host = uri.Host;
            }
            catch (ArgumentNullException)
            {
                _Host = "null";
            }
            catch (UriFormatException)
            {
                _Host = value;
            }
        }
    }

    public String Guid { get; set; }
}

// 게스트 계정으로 서버에 로그인할 때 로컬에 보관해 둔다.
// 다음 접속 시 이 파일에 기록된 계정으로 로그인 하면
// OnLogin 네트워크 결과를 기다리지 않고 빠르게 시작할 수 있다.
// 손상을 대비해 리소스 갱신과 무관해야 하므로 유저 데이터스토리지에 보관한다.
public class ConnectionGuid
{
    protected static List<Connection> LoadConnections()
    {
        using (StreamReader reader = FileUtility.GetFileStreamReaderUserData("session.dat"))
        {
            // A missing or unreadable file gives null rather than an empty list, and callers treat
            // that as no stored sessions.
            if (null == reader)
                return null; // 오류 출력은 FileUtility에서
            List<Connection> list = new List<Connection>();
            while (!reader.EndOfStream)
            {
                string buf = reader.ReadLine();
                if (String.IsNullOrEmpty(buf))
                    continue;
                string[] items = buf.Split('\t');
                // Lines with fewer than two tab-separated fields are skipped, and fields after the
                // second are ignored.
                if (1 < items.Length)
                {
                    list.Add(new Connection() { Host = items[0], Guid = items[1] });
                }
            }
            return list;
        }
    }

    protected static bool SaveConnections(List<Connection> connections)
    {
        using (StreamWriter writer = FileUtility.GetFileStreamWriter("session.dat"))
        {
            if (null == writer)
                return false; // 오류 출력은 FileUtility에서
            foreach (Connection c in connections)
            {
                writer.WriteLine(String.Format("{0}\t{1}", c.Host, c.Guid));
            }
            return true;
        }
    }

    public static bool Set(string url, string guid)
    {
        if (string.IsNullOrEmpty(url))
            return false;

        List<Connection> connections = LoadConnections();
        if (null == connections)
            connections = new List<Connection>();

        Connection newConnection = new Connection() { Host = url, Guid = guid };

        // An existing entry for the same host gets the new guid in place, so each host appears
        // once.
        Connection old = connections.Find(delegate (Connection x) { return x.Host == newConnection.Host; });
        if (null != old)
        {
            old.Guid = guid;
        }
        else
        {
            connections.Add(newConnection);
        }
        return SaveConnections(connections);
    }

    public static List<Connection> GetAll()
    {
        return LoadConnections();
    }

    public static string Get(string url)
    {
        List<Connection> connections = LoadConnections();
        if (null == connections) // 기록된 세션이 없음
            return null;

        // The lookup URL is normalized the same way as the stored entries, so any URL on the same
        // host finds its guid.
        Connection newConnection = new Connection() { Host = url };
        Connection old = connections.Find(delegate (Connection x) { return x.Host == newConnection.Host; });
        if (null != old)
        {
            return old.Guid;
        }
        return null;
    }

    public static bool Remove(string url)
    {
        List<Connection> connections = LoadConnections();
        if (null == connections)
            connections = new List<Connection>();

        Connection newConnection = new Connection() { Host = url };

        // Every entry for the host is removed, and the file is rewritten even when nothing
        // matched.
        connections.RemoveAll(delegate (Connection x) { return x.Host == newConnection.Host; });
        return SaveConnections(connections);
    }

    public static void ClearAll()
    {
        SaveConnections(new List<Connection>());
    }
}
