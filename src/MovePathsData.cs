/*
 * Loads movement paths from a parsed XML tree. Each child node becomes a MovePathData holding its
 * bloop index and an ordered list of MovePath segments, stored statically by path id. Init runs
 * once, and GetMovePath reads the table.
 */
using System.Collections.Generic;

public class MovePathsData{
    public MovePathsData()
    {
    }
    private static Dictionary<int, MovePathData> _datas = new Dictionary<int, MovePathData>();
    private static bool bInited = false;

    public static void Init(XMLNode node)
    {
        if (bInited)
        {
            return;
        }

        if (node == null)
        {
            return;
        }

        XMLNodeList childList = node.GetNodeList("roots>0>child");
        MovePath mp;
        foreach (XMLNode child in childList)
        {
            MovePathData pathData = new MovePathData();
            int pathId = System.Convert.ToInt32(child.GetValue("@pathid"));
            pathData.bloopindex = System.Convert.ToInt32(child.GetValue("@bloop"));

            XMLNodeList pathList = child.GetNodeList("path");
            foreach (XMLNode pathnode in pathList)
            {
                mp = new MovePath();
                mp.Init(pathnode);
                // Segments keep the order of the path nodes in the file.
                pathData.movePaths.Add(mp);
            }

            _datas.Add(pathId, pathData);
        }

        
        bInited = true;
    }

    public static MovePathData GetMovePath(int pathId)
    {     
        // An unknown path id throws KeyNotFoundException instead of returning null.
        MovePathData md=_datas[pathId];
        return md;
    }
}
