/*
 * Keeps the game's progress fields and background music, and saves those fields to an XML file
 * under the persistent data path. Awake resets the fields to defaults and starts the first clip.
 * Start then loads the file, and the stored values replace the defaults only when every one of
 * them decodes. Each value is stored as a table index in "id" and a ten-character string in "v",
 * built by CreateID and checked by ExtractId. Both leave their result in the shared formatString
 * field, so whoever reads it must do so right after the call. SetStageCount advances progress in
 * memory, and StorageInfo or Exit writes it back.
 */
using UnityEngine;
using System;
using System.Xml;
using dravavex;

/// <summary>
/// 游戏数据管理.
/// </summary>
public class GD : MonoBehaviour
{
    /// <summary>
    /// 连续失败次数.
    /// </summary>
    /// <remarks>0,1,2,3 </remarks>
    public static byte revivesCount;

    /// <summary>
    /// 刷新怪物计数器。
    /// </summary>
    public int flushEnemyCounter;

    /// <summary>
    /// 初始加载关卡.
    /// </summary>
    public int initStage;

    /// <summary>
    /// 初始武器索引。
    /// </summary>
    public int initialWeaponIx;

    /// <summary>
    /// BOSS关卡Index.
    /// </summary>
    public int bossStage;

    /// <summary>
    /// 插件关卡数.
    /// </summary>
    public int pluginStageCount;

    /// <summary>
    /// 已通过的局数.
    /// </summary>
    public int pluginRestartStage;

    /// <summary>
    /// 基础数值，默认60。
    /// </summary>
    public int initForceDirection;

    /// <summary>
    /// 基础数值加上每局5的增量。
    /// </summary>
    public int stageTime;

    /// <summary>
    /// 当前使用的武士刀.
    /// </summary>
    public int nowSwordIndex;

    /// <summary>
    /// 武器种类数。
    /// </summary>
    public int weaponKinds;

    /// <summary>
    /// 获得新武器标志。
    /// </summary>
    public bool upgrade;

    /// <summary>
    /// 本局是否通关。
    /// </summary>
    public bool isPass;

    /// <summary>
    /// 结束一局后重新进入开始场景的标志。
    /// </summary>
    public bool isContinue;

    /// <summary>
    /// 插件关卡数已达到最高。
    /// </summary>
    public bool isMaxStage;

    /// <summary>
    /// 存储器记录的启动计数达到3次以上。
    /// </summary>
    public bool manyLaunches;

    /// <summary>
    /// 背景音乐。
    /// </summary>
    public AudioClip bgm1;

    /// <summary>
    /// 背景BOSS警告音乐。
    /// </summary>
    public AudioClip bgm2;

    /// <summary>
    /// 游戏背景音乐AudioSource组件。
    /// </summary>
    public AudioSource ads;

    /// <summary>
    /// 游戏背景音乐音量。
    /// </summary>
    public float gameVolume;

    /// <summary>
    /// 游戏名字。
    /// </summary>
    private string gameName;

    /// <summary>
    /// 游戏数据生成路径+名字。
    /// </summary>
    private string gamePath;

    /// <summary>
    /// 编码或解码时使用的字符串。
    /// </summary>
    private string formatString = string.Empty;

    /// <summary>
    /// 对话框当前显示的选项。
    /// </summary>
    private byte dialogIndex = 1;

    /// <summary>
    /// 获取或设置对话框当前显示的选项。
    /// </summary>
    public byte DialogIndex
    {
        get { return dialogIndex; }
        set { dialogIndex = value; }
    }

    /// <summary>
    /// 初始化。
    /// </summary>
    private void Awake()
    {
        // initForceDirection must be set before ReloadStage, which computes stageTime from it:
        // with 60 and no rounds passed, stageTime becomes 60.
        initForceDirection = 60;
        ReloadStage();
        nowSwordIndex = 0;
        revivesCount = 0;
        gameVolume = 1f;
        upgrade = false;
        isPass = false;
        isContinue = false;
        isMaxStage = false;
        manyLaunches = false;
        // Expects an AudioSource on the same GameObject; GeG pauses and resumes this same source
        // through the public ads field.
        ads = gameObject.GetComponent<AudioSource>();
        ads.volume = 1f;
        ads.clip = bgm1;
        ads.Play();
    }

    /// <summary>
    /// 游戏初始化玩家存储器数据。
    /// </summary>
    private void Start()
    {
        // The save folder is created first because XmlDocument.Save does not create missing
        // directories.
        string path = Application.persistentDataPath + "/dd/";
        if (!System.IO.Directory.Exists(path))
        {
            System.IO.Directory.CreateDirectory(path);
        }

        gamePath = Application.persistentDataPath + "/dd/st.xml";
        // Runs after Awake, so any values read here replace the ReloadStage defaults.
        LoadFromFile();
    }

    /// <summary>
    /// 每通过一局调用一次，更新关卡数据。
    /// </summary>
    public void SetStageCount()
    {
        // Each call is one passed round. Reaching 20 wraps to 0 and opens the next plugin stage up
        // to 5, after which it only sets isMaxStage. Rounds 5 and 15 add a weapon kind up to 11
        // and raise upgrade. Rounds 6, 12 and 18 add one to flushEnemyCounter up to 24. The
        // branches exclude each other, so a wrapping round does nothing else.
        pluginRestartStage++;
        if (pluginRestartStage >= 20)
        {
            pluginRestartStage = 0;
            if (pluginStageCount < 5)
            {
                pluginStageCount++;
            }
            else
            {
                isMaxStage = true;
            }
        }
        else if (pluginRestartStage == 5 || pluginRestartStage == 15)
        {
            if (weaponKinds < 11)
            {
                weaponKinds++;
                upgrade = true;
            }
        }
        else if (pluginRestartStage % 6 == 0 && flushEnemyCounter < 24)
        {
            flushEnemyCounter++;
        }
        // Example: after round 7 with a base of 60, stageTime is 60 + 35 = 95; after the wrap to 0
        // it is 60 again. Changes stay in memory until StorageInfo runs.
        stageTime = initForceDirection + 5 * pluginRestartStage;
    }

    /// <summary>
    /// 游戏数据加载到程序集。
    /// </summary>
    /// <remarks>当存储器没有游戏数据时，初始化游戏数据并写入存储器。</remarks>
    private void LoadFromFile()
    {
        // gdLength takes the GetStartProcessor result: 1 when the list decoded, a negative code
        // when it failed, and 0 when no file exists.
        int gdLength = 0;
        int decodeResult = 0;
        if (System.IO.File.Exists(gamePath))
        {
            gdLength = GetStartProcessor();
        }
        // A result of 0 means no file; a fresh file is written with launch count 0.
        if (gdLength == 0)
        {
            FillStartInfo(0);
        }
        else if (gdLength == 1)    // 存储器数据读取成功。
        {
            // On a good read the stored count is kept unchanged; only an unreadable count is
            // rewritten as 1, which also rewrites the list from the fields just loaded.
            decodeResult = SelectFile();
            if (decodeResult == -1) // -1 读取启动计数失败。
            {
                FillStartInfo(1);
                decodeResult = 1;
            }
        }
        else if (gdLength != 1)
        {
            // A failed read (-1 to -4) adds one to the stored count, or starts it at 1 when the
            // count is unreadable. It then rewrites the file from the fields, which still hold the
            // ReloadStage defaults because GetStartProcessor assigns nothing on failure. Example:
            // a count of 2 becomes 3 and sets manyLaunches.
            decodeResult = SelectFile();
            if (decodeResult == -1)
            {
                decodeResult = 0;
            }
            decodeResult++;
            FillStartInfo(decodeResult);
        }
        if (decodeResult >= 3)
        {
            manyLaunches = true;
        }
        // Recomputed because the loaded pluginRestartStage and initForceDirection may differ from
        // the defaults.
        stageTime = initForceDirection + 5 * pluginRestartStage;
    }

    /// <summary>
    /// 初始化游戏数据。
    /// </summary>
    private void FillStartInfo(int pcWarn)
    {
        // Rebuilds the file from scratch: an ecItem element whose ec attribute holds pcWarn, then
        // List1 with Item0 to Item5 in the fixed order that GetStartProcessor and StorageInfo read
        // back.
        try
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null));
            XmlNode root = xmlDoc.CreateNode(XmlNodeType.Element, "ItemList", string.Empty);
            xmlDoc.AppendChild(root);
            XmlElement xe1;
            XmlElement xesub1 = xmlDoc.CreateElement("ecItem");
            xesub1.SetAttribute("ec", pcWarn.ToString());
            root.AppendChild(xesub1);

            int[] propIntegers = new int[6];
            propIntegers[0] = pluginStageCount;
            propIntegers[1] = initForceDirection;
            propIntegers[2] = pluginRestartStage;
            propIntegers[3] = bossStage;
            propIntegers[4] = weaponKinds;
            propIntegers[5] = flushEnemyCounter;
            xe1 = xmlDoc.CreateElement("List1");
            int i, j;
            for (i = 0; i < propIntegers.Length; i++)
            {
                xesub1 = xmlDoc.CreateElement("Item" + i.ToString());
                // CreateID returns the table index and leaves the encoded text in formatString,
                // which is read on the next line, before another call replaces it.
                j = CreateID(propIntegers[i]);
                xesub1.SetAttribute("id", j.ToString());
                xesub1.SetAttribute("v", formatString);
                xe1.AppendChild(xesub1);
            }
            root.AppendChild(xe1);
            // Save overwrites any existing file. Any exception is swallowed, so the caller never
            // learns of a failed write.
            xmlDoc.Save(gamePath);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// 游戏数据初始化。
    /// </summary>
    /// <remarks>游戏刚开始或重新开始时，游戏数据初始化。</remarks>
    public void ReloadStage()
    {
        pluginStageCount = 1;           // 默认1号插件关卡。
        pluginRestartStage = 0;         // 游戏刚开始，还没有通过的局。
        bossStage = 0;
        initialWeaponIx = 1;
        initStage = 1;
        flushEnemyCounter = 9;          // 刷怪计划。
        weaponKinds = 4;                // 刀剑种类的总数。
        stageTime = initForceDirection + 5 * pluginRestartStage;
    }

    /// <summary>
    /// 游戏数据存储。
    /// </summary>
    public void StorageInfo()
    {
        // Rewrites only the id and v attributes of the first List1, so the ec count already in the
        // file is kept.
        try
        {
            if (System.IO.File.Exists(gamePath))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(gamePath);
                XmlNode xn = xmlDoc.DocumentElement;
                int count = xn.ChildNodes.Count;
                for (int i = 0; i < count; i++)
                {
                    XmlElement xe = (XmlElement)xn.ChildNodes[i];
                    if (xe.Name == "List1")
                    {
                        int itemLength = xe.ChildNodes.Count;
                        XmlElement xesub1;
                        int index, itemID;
                        // One slot per stored item. With fewer than six items the assignments
                        // throw, the catch swallows it and nothing is saved. Any slot past the
                        // sixth stays 0.
                        int[] propIntegers = new int[itemLength];
                        propIntegers[0] = pluginStageCount;
                        propIntegers[1] = initForceDirection;
                        propIntegers[2] = pluginRestartStage;
                        propIntegers[3] = bossStage;
                        propIntegers[4] = weaponKinds;
                        propIntegers[5] = flushEnemyCounter;
                        for (index = 0; index < itemLength; index++)
                        {
                            xesub1 = (XmlElement)xe.ChildNodes[index];
                            // An item out of name sequence is left as it is instead of stopping
                            // the save.
                            if (xesub1.Name == "Item" + index.ToString())
                            {
                                itemID = CreateID(propIntegers[index]);
                                xesub1.SetAttribute("id", itemID.ToString());
                                xesub1.SetAttribute("v", formatString);
                            }
                        }

                        xmlDoc.Save(gamePath);
                        break;
                    }
                }
            }
            else
            {
                // With no file, a fresh one is written with count 0 and the current fields.
                FillStartInfo(0);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// 读取存储器中记录的启动计数。
    /// </summary>
    private int SelectFile()
    {
        // Stays -1 when the file is missing, has no ecItem, or its ec attribute fails to parse.
        int fileIndex = -1;
        try
        {
            if (System.IO.File.Exists(gamePath))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(gamePath);
                XmlElement xnItem = (XmlElement)xmlDoc.SelectSingleNode("/ItemList/ecItem");
                if (xnItem != null)
                {
                    fileIndex = Convert.ToInt32(xnItem.GetAttribute("ec"));
                }
            }
        }
        catch (Exception)
        {
            return fileIndex;
        }
        return fileIndex;
    }

    /// <summary>
    /// 读取并校验存储器中的游戏数据。
    /// </summary>
    private int GetStartProcessor()
    {
        // Returns 1 when the first List1 decodes fully, -1 when ExtractId rejects an item, -2 for
        // an item out of name sequence, -3 when there is no List1, and -4 on any exception, such
        // as a load error, a child that is not an element, or a bad id.
        int listCount = 0;
        try
        {
            if (System.IO.File.Exists(gamePath))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(gamePath);
                XmlNode root = xmlDoc.DocumentElement;
                int count = root.ChildNodes.Count;
                int index, index2;
                XmlElement xe;
                for (index = 0; index < count; index++)
                {
                    xe = (XmlElement)root.ChildNodes[index];
                    if (xe.Name == "List1")
                    {
                        listCount++;
                        int itemLength = xe.ChildNodes.Count;
                        int itemID;
                        string itemValue;
                        int[] items = new int[itemLength];
                        for (index2 = 0; index2 < itemLength; index2++)
                        {
                            XmlElement xesub1 = (XmlElement)xe.ChildNodes[index2];
                            if (xesub1.Name == "Item" + index2.ToString())
                            {
                                itemID = Convert.ToInt32(xesub1.GetAttribute("id"));
                                itemValue = xesub1.GetAttribute("v");
                                int result = ExtractId(itemID, itemValue);
                                if (result == 0)
                                {
                                    // ExtractId leaves the decoded digits in formatString; a value
                                    // made only of pad characters leaves it empty and Convert
                                    // throws, which returns -4 like any file that fails to load.
                                    items[index2] = Convert.ToInt32(formatString);
                                }
                                else
                                {
                                    return -1;
                                }
                            }
                            else
                            {
                                return -2;
                            }
                        }
                        // The fields change only after every item has decoded, so a failure part
                        // way through leaves all six untouched. A list shorter than six throws
                        // here and gives -4. Items past the sixth are checked but ignored.
                        if (listCount == 1)
                        {
                            pluginStageCount = items[0];
                            initForceDirection = items[1];
                            pluginRestartStage = items[2];
                            bossStage = items[3];
                            weaponKinds = items[4];
                            flushEnemyCounter = items[5];
                        }
                        // Only the first List1 is read.
                        break;
                    }
                }
                if (listCount == 0)
                {
                    return -3;
                }
            }
        }
        catch (Exception)
        {
            return -4;
        }
        return listCount;
    }

    /// <summary>
    /// 游戏数据编码转换。
    /// </summary>
    private int CreateID(int item)
    {
        // Picks one of three tables at random. The returned index is stored as the id attribute
        // and tells ExtractId which fill, cut, row mark and shift to use.
        int index = UnityEngine.Random.Range(0, 3);
        int k, numLength;
        string rowMark = "378";
        int[] digitShift = new int[] { 19, 57, 29 };
        this.formatString = string.Empty;
        // 前两位为随机填充字符，第三位为序号字符。
        k = UnityEngine.Random.Range(0, 12);
        this.formatString += Gid.fill[index][k];
        k = UnityEngine.Random.Range(0, 12);
        this.formatString += Gid.fill[index][k];
        this.formatString += rowMark[index];
        // Digits are right-aligned in four slots behind random cut characters. Example: 60 gives
        // numLength 2, so two padding characters come first, then the shifted '6' and '0'. With
        // three leading and three trailing characters, values 0 to 9999 come out ten characters
        // long.
        string digits = item.ToString();
        numLength = 4 - digits.Length;
        for (k = 0; k < 4; k++)
        {
            if (k < numLength)
            {
                this.formatString += Gid.cut[index][UnityEngine.Random.Range(0, 8)];
            }
            else
            {
                this.formatString += (char)(digits[k - numLength] + digitShift[index]);
            }
        }
        // 末尾追加三位随机填充字符。
        for (numLength = 0; numLength < 3; numLength++)
        {
            k = UnityEngine.Random.Range(0, 12);
            this.formatString += Gid.fill[index][k];
        }
        return index;
    }

    /// <summary>
    /// 游戏数据解码校验。
    /// </summary>
    private int ExtractId(int index, string code)
    {
        // 验证数据是否合法。
        if (code.Length != 10)
        {
            // Checks the characters in the order CreateID wrote them and returns a different
            // nonzero code for the first fault. On 0 the decoded digits are left in formatString.
            // An id outside 0 to 2 throws on the table lookups, which GetStartProcessor turns into
            // -4.
            return 10;
        }
        if (!this.IsFillChar(index, code[0]))
        {
            return 1;
        }
        if (!this.IsFillChar(index, code[1]))
        {
            return 2;
        }
        string rowMark = "378";
        if (code[2] != rowMark[index])
        {
            return 3;
        }
        string[] digitRange = new string[] { "CL", "ir", "MV" };
        int[] digitShift = new int[] { 19, 57, 29 };
        this.formatString = string.Empty;
        int i;
        for (i = 0; i < 4; i++)
        {
            char c = code[3 + i];
            // A character outside this table's digit range must be a cut padding character; one
            // inside it is unshifted and appended.
            if ((c < digitRange[index][0]) || (c > digitRange[index][1]))
            {
                if (!this.IsCutChar(index, c))
                {
                    return 4;
                }
            }
            else
            {
                this.formatString += (char)(c - digitShift[index]);
                // Checked after each appended digit. A longer prefix only grows, so any value
                // above 8000 is rejected: StorageInfo can write such a value, but loading it then
                // fails.
                if (System.Convert.ToInt32(formatString) > 8000)
                {
                    return 5;
                }
            }
        }
        for (i = 0; i < 3; i++)
        {
            if (!this.IsFillChar(index, code[7 + i]))
            {
                return 6;
            }
        }
        return 0;
    }

    /// <summary>
    /// 判断填充字符是否合法。
    /// </summary>
    private bool IsFillChar(int index, char c)
    {
        // Treats the twelve table characters as three groups of four and tests only each group's
        // end characters. Any character between a group's first and last entries passes; for the
        // middle group that means anything from position 4 to 7.
        bool flag = false;
        if (c < Gid.fill[index][4])
        {
            if (c >= Gid.fill[index][0] && c <= Gid.fill[index][3])
            {
                flag = true;
            }
        }
        else if (c > Gid.fill[index][7])
        {
            if (c >= Gid.fill[index][8] && c <= Gid.fill[index][11])
            {
                flag = true;
            }
        }
        else
        {
            flag = true;
        }
        return flag;
    }

    /// <summary>
    /// 判断数字位中的填充字符是否合法。
    /// </summary>
    private bool IsCutChar(int index, char c)
    {
        // Same endpoint test on the eight cut characters as two groups: below position 4 a
        // character must lie between positions 0 and 3, otherwise it must not pass position 7.
        bool flag = false;
        if (c < Gid.cut[index][4])
        {
            if (c >= Gid.cut[index][0] && c <= Gid.cut[index][3])
            {
                flag = true;
            }
        }
        else if (c <= Gid.cut[index][7])
        {
            flag = true;
        }
        return flag;
    }

    /// <summary>
    /// 退出游戏。
    /// </summary>
    public void Exit()
    {
        // Progress is written before Application.Quit so the save finishes while the game still
        // runs.
        ads.Stop();
        StorageInfo();
        Application.Quit();
    }

    /// <summary>
    /// This and the five methods after it only forward to one method above, passing on the argument
    /// where there is one.
    /// </summary>
    public void GmPs()
    {
        SetStageCount();
    }

    private void RdF()
    {
        LoadFromFile();
    }

    private void CtStF(int pcWarn)
    {
        FillStartInfo(pcWarn);
    }

    public void ItStDa()
    {
        ReloadStage();
    }

    public void UStDa()
    {
        StorageInfo();
    }

    public void Tc()
    {
        Exit();
    }
}
