/*
 * Keeps the game's shared state in static fields: counters for the current run, the persistent
 * SaveData record in Data and the gallery unlock rules in gData. load deserializes Data from
 * global.xml under the persistent data path and then calls loadG to fill gData from a text
 * resource; save writes Data back, creating a default record when none exists. After a run, result
 * folds the run counters into Data's bests and totals and sets the UpdateBest flags, and
 * galleryReveal compares Data's stats with gData's thresholds to switch gallery flags on. Data
 * must be non-null before result, dataReset, galleryReveal or the Data-backed properties are used.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using UnityEngine;

public class dataManager : MonoBehaviour {
    public static bool AbnormalGame;
    /// <summary>
    /// editManager.Start sets these two before loading the game scene; nothing in this class reads
    /// them.
    /// </summary>
    public static string scrollFolder;
    public static string scrollFile;

    public static int Level;
    /// <summary>
    /// Starts at 6 and Clear restores 6, so the two values must be changed together.
    /// </summary>
    public static int Heart = 6;
    public static int Combo;
    /// <summary>
    /// Highest Combo reached this run: addCombo raises it, clearCombo leaves it alone, and result
    /// compares it with BestCombo.
    /// </summary>
    public static int ComboMax;
    public static int Score;
    /// <summary>
    /// Judgement counts for the run; result counts Perfect, Great and Good as jumps and keeps Miss
    /// apart.
    /// </summary>
    public static int EvalPerfect;
    public static int EvalGreat;
    public static int EvalGood;
    public static int EvalMiss;

    /// <summary>
    /// Null until load deserializes it or save creates a default; the properties and result,
    /// dataReset and galleryReveal dereference it without a check.
    /// </summary>
    public static SaveData Data;
    /// <summary>
    /// Created on the first loadG call and overwritten field by field on later calls.
    /// </summary>
    public static GalleryConditionData gData;
    /// <summary>
    /// Set only after load deserializes the file successfully; a missing or unreadable file leaves
    /// it false.
    /// </summary>
    private static bool Loaded = false;

    /// <summary>
    /// Set by result when the run strictly beats a stored best and cleared only by Clear, so a flag
    /// from an earlier run stays true until Clear runs.
    /// </summary>
    private static bool UpdateBestPoint = false;
    private static bool UpdateBestJump = false;
    private static bool UpdateBestCombo = false;
    private static bool UpdateBestPerfect = false;
    private static bool UpdateBestGreat = false;
    private static bool UpdateBestGood = false;
    private static bool UpdateBestMiss = false;

    public static bool CancelCount = false;

    //cameraRectFixed
    private Camera cam;
    /// <summary>
    /// Design resolution in pixels, portrait 640 by 1136, and pixels per world unit; setCameraRect
    /// derives an orthographic size of 1136 / 2 / 100 = 5.68.
    /// </summary>
    private static float width = 640;
    private static float height = 1136;
    private static float pixelPerUnit = 100;

    /// <summary>
    /// Needs a Camera on the same GameObject; GetComponent returns null otherwise and setCameraRect
    /// then throws.
    /// </summary>
    void Awake()
    {
        setCameraRect(GetComponent<Camera>());
    }

    /// <summary>
    /// Fits the 640x1136 design area into the screen without stretching: the viewport keeps the
    /// design aspect and the spare screen is split evenly on two opposite sides.
    /// </summary>
    public static void setCameraRect(Camera cam)
    {
        // Both aspects are height over width, so a larger value means a taller shape.
        float device_aspect = (float)Screen.height / (float)Screen.width;
        
        float game_aspect = height / width;
        
        cam.orthographicSize = height / 2 / pixelPerUnit;

        // Design taller than device: fill the full height and narrow the width. For a 768x1024
        // screen, scale = 1136 / 1024 ≈ 1.109 and camWidth = 640 / (768 × 1.109) ≈ 0.751, so the
        // rect starts at x ≈ 0.124.
        if (game_aspect > device_aspect)
        {
            float scale = height / Screen.height;
            float camWidth = width / (Screen.width * scale);
            cam.rect = new Rect((1f - camWidth) / 2f, 0f, camWidth, 1f);
        }
        else
        {
            // Device at least as tall as the design: fill the full width and shorten the height.
            // For 1125x2436, scale = 640 / 1125 ≈ 0.569 and camHeight = 1136 / (2436 × 0.569) ≈
            // 0.820, leaving about 0.09 above and below; equal aspects give the full viewport.
            float scale = width / Screen.width;
            float camHeight = height / (Screen.height * scale);
            cam.rect = new Rect(0f, (1f - camHeight) / 2f, 1f, camHeight);
        }
    }

    void Start () {
	}
	
	void Update () {
	}

    /// <summary>
    /// Writes Data to global.xml as XML, creating the folder and a default SaveData first when
    /// needed. A serialization error is logged and the method returns before the success log; the
    /// writer is closed in either case, but an error opening the file is raised outside the try and
    /// reaches the caller.
    /// </summary>
    public static void save()
    {
        string s_dir = Application.persistentDataPath;
        if (!Directory.Exists(s_dir))
        {
            Directory.CreateDirectory(s_dir);
        }

        if (Data == null)
        {
            Data = new SaveData();
        }

        string s_file = s_dir + "/global.xml";
        Debug.Log("save : " + s_file);

        XmlSerializer xs = new XmlSerializer(typeof(SaveData));
        // append false replaces the file's contents; UTF8Encoding(false) omits the byte-order
        // mark, matching the reader in load.
        StreamWriter sw = new StreamWriter(s_file, false, new System.Text.UTF8Encoding(false));
        try
        {
            xs.Serialize(sw, Data);
        }
        catch (System.Exception err)
        {
            Debug.Log(err);
            return;
        }
        finally
        {
            sw.Close();
        }

        Debug.Log("save success : " + s_file);
    }


    /// <summary>
    /// Returns true only when global.xml exists and deserializes; then it sets Loaded and calls
    /// loadG. A missing file still calls loadG before returning false, while a deserialization
    /// error returns false without calling it, leaving Data and gData as they were.
    /// </summary>
    public static bool load()
    {
        string s_dir = Application.persistentDataPath;
        string s_file = s_dir + "/global.xml";

        if (!File.Exists(s_file))
        {
            loadG();
            return false;
        }

        Debug.Log("load : " + s_file);

        XmlSerializer xs = new XmlSerializer(typeof(SaveData));
        StreamReader sr = new StreamReader(s_file, new System.Text.UTF8Encoding(false));

        try
        {
            Data = (SaveData)xs.Deserialize(sr);

        }
        catch (System.Exception err)
        {
            Debug.Log(err);
            return false;
        }
        finally
        {
            sr.Close();
        }

        Loaded = true;

        loadG();

        Debug.Log("load success : " + s_file);
        return true;
    }

    public static bool loadG()
    {
        if(gData == null)
        {
            gData = new GalleryConditionData();
        }

        string s_file = "PrivateData/condition";
        Debug.Log("load : " + s_file);

        //1行ごとSplitメソッドを使う
        char[] delimiterChars = { '\x000A' };

        //アイテムからステータスを分解するために使用するChar配列
        char[] delimiterChars_status = {'='};

        // Resources.Load takes a path inside a Resources folder without the extension; if the
        // asset is missing or not text, csvFile is null and the split below throws.
        UnityEngine.Object item_csv = Resources.Load(s_file);
        TextAsset csvFile = item_csv as TextAsset;

        // Splitting on line feed alone keeps any carriage return at line ends; int.TryParse
        // accepts it as trailing white space.
        string[] lines = csvFile.text.Split(delimiterChars);

        string line;

        for(int i = 0; i < lines.Length; i++)
        {
            line = lines[i];

            //空だったら終了
            if (string.IsNullOrEmpty(line))
            {
                // The first empty line ends reading, so a trailing newline is harmless, but a
                // blank line in the middle skips every later field, which keeps its previous value
                // or 0.
                break;
            }

            //１行を配列に格納
            string[] statuses = line.Split(delimiterChars_status);

            int result = 0;
            // Each line must contain '=', otherwise statuses has one element and statuses[1]
            // throws. A value that fails to parse only logs a warning, and result is 0, which is
            // then stored.
            bool r = int.TryParse(statuses[1], out result);
            
            if (!r)
            {
                Debug.Log("warning");
            }

            //switchで条件と回数の取得
            switch (i)
            {
	            // Example: the line at index 3, say a=25, stores 25 in count00_01; index 18 starts
	            // the CG01 group with condition01_00.
	            case 0:
		            gData.condition00_00 = result;
                    break;
                case 1:
                    gData.count00_00 = result;
                    break;
                case 2:
                    gData.condition00_01 = result;
                    break;
                case 3:
                    gData.count00_01 = result;
                    break;
                case 4:
                    gData.condition00_02 = result;
                    break;
                case 5:
                    gData.count00_02 = result;
                    break;

                case 6:
                    gData.condition00_10 = result;
                    break;
                case 7:
                    gData.count00_10 = result;
                    break;
                case 8:
                    gData.condition00_11 = result;
                    break;
                case 9:
                    gData.count00_11 = result;
                    break;
                case 10:
                    gData.condition00_12 = result;
                    break;
                case 11:
                    gData.count00_12 = result;
                    break;

                case 12:
                    gData.condition00_20 = result;
                    break;
	            case 13:
		            gData.count00_20 = result;
                    break;
                case 14:
                    gData.condition00_21 = result;
                    break;
                case 15:
                    gData.count00_21 = result;
                    break;
                case 16:
                    gData.condition00_22 = result;
                    break;
                case 17:
                    gData.count00_22 = result;
                    break;
                    
                case 18:
                    gData.condition01_00 = result;
                    break;
	            case 19:
		            gData.count01_00 = result;
                    break;
                case 20:
                    gData.condition01_01 = result;
                    break;
                case 21:
                    gData.count01_01 = result;
                    break;
                case 22:
                    gData.condition01_02 = result;
                    break;
                case 23:
                    gData.count01_02 = result;
                    break;
                    
                case 24:
                    gData.condition01_10 = result;
                    break;
	            case 25:
		            gData.count01_10 = result;
                    break;
                case 26:
                    gData.condition01_11 = result;
                    break;
                case 27:
                    gData.count01_11 = result;
                    break;
                case 28:
                    gData.condition01_12 = result;
                    break;
                case 29:
                    gData.count01_12 = result;
                    break;

                case 30:
                    gData.condition01_20 = result;
                    break;
	            case 31:
		            gData.count01_20 = result;
                    break;
                case 32:
                    gData.condition01_21 = result;
                    break;
                case 33:
                    gData.count01_21 = result;
                    break;
                case 34:
                    gData.condition01_22 = result;
                    break;
                case 35:
                    gData.count01_22 = result;
                    break;
            }
            
        }

        Debug.Log("load success : " + s_file);
        return true;
    }

    public static void Clear()
    {
        // Resets the per-run counters and UpdateBest flags; Data and gData are untouched.
        Level = 0;
        Combo = 0;
        ComboMax = 0;
        Heart = 6;
        Score = 0;
        EvalPerfect = 0;
        EvalGreat = 0;
        EvalGood = 0;
        EvalMiss = 0;
        UpdateBestPoint = false;
        UpdateBestJump = false;
        UpdateBestCombo = false;
        UpdateBestPerfect = false;
        UpdateBestGreat = false;
        UpdateBestGood = false;
        UpdateBestMiss = false;
    }

    // do the counting of data
    public static void result(bool normal)
    {
        // Requires Data. Jumps are Perfect + Great + Good: with 10, 5, 2 and 3 misses, nJump is
        // 17, and against a BestJump of 15 the best becomes 17 and UpdateBestJump turns true. Each
        // best changes only when strictly exceeded, so a tie leaves its flag as it was. Totals and
        // play counts grow on every call, with normal choosing PlayCountN over PlayCountH. Nothing
        // is saved here.
        int nJump = 0;

        nJump = EvalPerfect  +  EvalGreat + EvalGood;

        if(Score > Data.BestPoint)
        {
            Data.BestPoint = Score;
            UpdateBestPoint = true;
        }

        if (nJump > Data.BestJump)
        {
        	Data.BestJump = nJump;
            UpdateBestJump = true;
        }

        if (ComboMax > Data.BestCombo)
        {
            Data.BestCombo = ComboMax;
            UpdateBestCombo = true;
        }

        if (EvalPerfect > Data.BestPerfect)
        {
            Data.BestPerfect = EvalPerfect;
            UpdateBestPerfect = true;
        }

        if (EvalGreat > Data.BestGreat)
        {
            Data.BestGreat = EvalGreat;
            UpdateBestGreat = true;
        }

		 if (EvalGood > Data.BestGood)
        {
            Data.BestGood = EvalGood;
            UpdateBestGood = true;
        }

        if (EvalMiss > Data.BestMiss)
        {
            Data.BestMiss = EvalMiss;
            UpdateBestMiss = true;
        }

        Data.PlayCount++;
        if (normal) Data.PlayCountN++;
        else Data.PlayCountH++;

        Data.PerfectCount += EvalPerfect;
        Data.GreatCount += EvalGreat;
        Data.GoodCount += EvalGood;
        Data.MissCount += EvalMiss;
        Data.TotalPoint += Score;
        Data.TotalJump += nJump;
        Debug.Log("dataManager.result()");
    }

    // reset all data
    public static void dataReset()
    {
        // Zeroes every play count, best and total in Data, including HeartAppear and HeartGet;
        // gallery flags, sound and energy settings and the UpdateBest flags stay as they are, and
        // nothing is saved.
        Data.PlayCount = 0;
        Data.PlayCountN = 0;
        Data.PlayCountH = 0;

        Data.BestPoint = 0;
        Data.BestJump = 0;
        Data.BestCombo = 0;
        Data.BestPerfect = 0;
        Data.BestGreat = 0;
        Data.BestGood = 0;
        Data.BestMiss = 0;

        Data.PerfectCount = 0;
        Data.GreatCount = 0;
        Data.GoodCount = 0;
        Data.MissCount = 0;

        Data.TotalPoint = 0;
        Data.TotalJump = 0;

        Data.HeartAppear = 0;
        Data.HeartGet = 0;
    }

    public static void clearCombo()
    {
        // Only the running streak resets; ComboMax keeps the run's peak.
        Combo = 0;
    }

    // called when jump succeeded
    public static void addCombo()
    {
        // Example: hits one to three raise ComboMax to 3; after clearCombo it stays 3 until the
        // fourth hit of the new streak makes Combo 4.
        Combo++;
        if (Combo > ComboMax)
        {
            ComboMax = Combo;
        }
    }

    public static bool loaded
    {
        get
        {
            return Loaded;
        }
    }

    /// <summary>
    /// Read-only views; only result sets and Clear clears these flags.
    /// </summary>
    public static bool updateBestPoint
    {
        get
        {
            return UpdateBestPoint;
        }
    }

    public static bool updateBestJump
    {
        get
        {
            return UpdateBestJump;
        }
    }

    public static bool updateBestCombo
    {
        get
        {
            return UpdateBestCombo;
        }
    }

    public static bool updateBestPerfect
    {
        get
        {
            return UpdateBestPerfect;
        }
    }


    public static bool updateBestGreat
    {
        get
        {
            return UpdateBestGreat;
        }
    }


    public static bool updateBestGood
    {
        get
        {
            return UpdateBestGood;
        }
    }


    public static bool updateBestMiss
    {
        get
        {
            return UpdateBestMiss;
        }
    }


    /// <summary>
    /// These read Data directly and throw while Data is null.
    /// </summary>
    public static int bestPoint
    {
        get
        {
            return Data.BestPoint;
        }
    }

    public static int bestJump
    {
        get
        {
            return Data.BestJump;
        }
    }

    public static int bestCombo
    {
        get
        {
            return Data.BestCombo;
        }
    }

    /// <summary>
    /// Setters change Data in memory only; the value reaches global.xml on the next save.
    /// </summary>
    public static bool bgmEnable
    {
        get
        {
            return Data.BgmEnable;
        }
        set
        {
            Data.BgmEnable = value;
        }
    }

    public static bool seEnable
    {
        get
        {
            return Data.SeEnable;
        }
        set
        {
            Data.SeEnable = value;
        }
    }

    public static bool energyLeft
    {
        get
        {
            return Data.EnergyLeft;
        }
        set
        {
            Data.EnergyLeft = value;
        }
    }

    #region GalleryFlag

    /// <summary>
    /// Each gallery property reads and writes the matching Data flag; galleryReveal sets the same
    /// flags directly on Data.
    /// </summary>
    public static bool cg00_s00
    {
	    get
	    {
		    return Data.cg00_s00;
	    }
	    set
	    {
		    Data.cg00_s00 = value;
	    }
    }

    public static bool cg00_s01
    {
	    get
	    {
		    return Data.cg00_s01;
	    }
	    set
	    {
		    Data.cg00_s01 = value;
	    }
    }

    public static bool cg00_s02
    {
	    get
	    {
		    return Data.cg00_s02;
	    }
	    set
	    {
		    Data.cg00_s02 = value;
	    }
    }

    public static bool cg00_s10
    {
	    get
	    {
		    return Data.cg00_s10;
	    }
	    set
	    {
		    Data.cg00_s10 = value;
	    }
    }

    public static bool cg00_s11
    {
	    get
	    {
		    return Data.cg00_s11;
	    }
	    set
	    {
		    Data.cg00_s11 = value;
	    }
    }

    public static bool cg00_s12
    {
	    get
	    {
		    return Data.cg00_s12;
	    }
	    set
	    {
		    Data.cg00_s12 = value;
	    }
    }

    public static bool cg00_s20
    {
	    get
	    {
		    return Data.cg00_s20;
	    }
	    set
	    {
		    Data.cg00_s20 = value;
	    }
    }

    public static bool cg00_s21
    {
	    get
	    {
		    return Data.cg00_s21;
	    }
	    set
	    {
		    Data.cg00_s21 = value;
	    }
    }

    public static bool cg00_s22
    {
	    get
	    {
		    return Data.cg00_s22;
	    }
	    set
	    {
		    Data.cg00_s22 = value;
	    }
    }

    public static bool cg01_s00
    {
	    get
	    {
		    return Data.cg01_s00;
	    }
	    set
	    {
		    Data.cg01_s00 = value;
	    }
    }

    public static bool cg01_s01
    {
	    get
	    {
		    return Data.cg01_s01;
	    }
	    set
	    {
		    Data.cg01_s01 = value;
	    }
    }

    public static bool cg01_s02
    {
	    get
	    {
		    return Data.cg01_s02;
	    }
	    set
	    {
		    Data.cg01_s02 = value;
	    }
    }

    public static bool cg01_s10
    {
	    get
	    {
		    return Data.cg01_s10;
	    }
	    set
	    {
		    Data.cg01_s10 = value;
	    }
    }

    public static bool cg01_s11
    {
	    get
	    {
		    return Data.cg01_s11;
	    }
	    set
	    {
		    Data.cg01_s11 = value;
	    }
    }

    public static bool cg01_s12
    {
	    get
	    {
		    return Data.cg01_s12;
	    }
	    set
	    {
		    Data.cg01_s12 = value;
	    }
    }

    public static bool cg01_s20
    {
	    get
	    {
		    return Data.cg01_s20;
	    }
	    set
	    {
		    Data.cg01_s20 = value;
	    }
    }

    public static bool cg01_s21
    {
	    get
	    {
		    return Data.cg01_s21;
	    }
	    set
	    {
		    Data.cg01_s21 = value;
	    }
    }

    public static bool cg01_s22
    {
	    get
	    {
		    return Data.cg01_s22;
	    }
	    set
	    {
		    Data.cg01_s22 = value;
	    }
    }

    #endregion

    #region GalleryOpendCheck

    /// <summary>
    /// True only when all nine CG00 flags are set; isOpendCG01 does the same for CG01.
    /// </summary>
    public static bool isOpendCG00()
    {
	    return Data.cg00_s00 && Data.cg00_s01 && Data.cg00_s02 &&
			   Data.cg00_s10 && Data.cg00_s11 && Data.cg00_s12 &&
			   Data.cg00_s20 && Data.cg00_s21 && Data.cg00_s22;
    }

    public static bool isOpendCG01()
    {
	    return Data.cg01_s00 && Data.cg01_s01 && Data.cg01_s02 &&
			   Data.cg01_s10 && Data.cg01_s11 && Data.cg01_s12 &&
			   Data.cg01_s20 && Data.cg01_s21 && Data.cg01_s22;
    }

    #endregion

    /// <summary>
    /// Unlocks gallery flags from the stored stats: for each flag still false, getConditionKind
    /// turns the slot's condition code into a stat, and the flag is set when that stat is at least
    /// the slot's count. For example condition 5 with count 30 sets the flag once BestCombo reaches
    /// 30. Flags are only set here, never cleared, and gData must have been filled by loadG first.
    /// </summary>
    public static void galleryReveal()
    {
	    int data = 0;
	    // CG00_S00
        if (!(Data.cg00_s00))
        {
	        data = getConditionKind(gData.condition00_00);
	        if (data >= gData.count00_00)
	        {
		        Data.cg00_s00 = true;
	        }
        }

        //CG00_S01
        if (!(Data.cg00_s01))
        {
	        data = getConditionKind(gData.condition00_01);
	        if (data >= gData.count00_01)
	        {
		        Data.cg00_s01 = true;
	        }
        }

        //CG00_S02
        if (!(Data.cg00_s02))
        {
	        data = getConditionKind(gData.condition00_02);
	        if (data >= gData.count00_02)
	        {
		        Data.cg00_s02 = true;
	        }
        }

        //CG00_S10
        if (!(Data.cg00_s10))
        {
	        data = getConditionKind(gData.condition00_10);
	        if (data >= gData.count00_10)
	        {
		        Data.cg00_s10 = true;
	        }
        }

        //CG00_S11
        if (!(Data.cg00_s11))
        {
	        data = getConditionKind(gData.condition00_11);
	        if (data >= gData.count00_11)
	        {
		        Data.cg00_s11 = true;
	        }
        }

        //CG00_S12
        if (!(Data.cg00_s12))
        {
	        data = getConditionKind(gData.condition00_12);
	        if (data >= gData.count00_12)
	        {
		        Data.cg00_s12 = true;
	        }
        }

        //CG00_S20
        if (!(Data.cg00_s20))
        {
	        data = getConditionKind(gData.condition00_20);
	        if (data >= gData.count00_20)
	        {
		        Data.cg00_s20 = true;
	        }
        }

        //CG00_S21
        if (!(Data.cg00_s21))
        {
	        data = getConditionKind(gData.condition00_21);
	        if (data >= gData.count00_21)
	        {
		        Data.cg00_s21 = true;
	        }
        }

        //CG00_S22
        if (!(Data.cg00_s22))
        {
	        data = getConditionKind(gData.condition00_22);
	        if (data >= gData.count00_22)
	        {
		        Data.cg00_s22 = true;
	        }
        }

        #region CG01

        //CG01_S00
        if (!(Data.cg01_s00))
        {
	        data = getConditionKind(gData.condition01_00);
	        if (data >= gData.count01_00)
	        {
		        Data.cg01_s00 = true;
	        }
        }

        //CG01_S01
        if (!(Data.cg01_s01))
        {
	        data = getConditionKind(gData.condition01_01);
	        if (data >= gData.count01_01)
	        {
		        Data.cg01_s01 = true;
	        }
        }

        //CG01_S02
        if (!(Data.cg01_s02))
        {
	        data = getConditionKind(gData.condition01_02);
	        if (data >= gData.count01_02)
	        {
		        Data.cg01_s02 = true;
	        }
        }

        //CG01_S10
        if (!(Data.cg01_s10))
        {
	        data = getConditionKind(gData.condition01_10);
	        if (data >= gData.count01_10)
	        {
		        Data.cg01_s10 = true;
	        }
        }

        //CG01_S11
        if (!(Data.cg01_s11))
        {
	        data = getConditionKind(gData.condition01_11);
	        if (data >= gData.count01_11)
	        {
		        Data.cg01_s11 = true;
	        }
        }

        //CG01_S12
        if (!(Data.cg01_s12))
        {
	        data = getConditionKind(gData.condition01_12);
	        if (data >= gData.count01_12)
	        {
		        Data.cg01_s12 = true;
	        }
        }

        //CG01_S20
        if (!(Data.cg01_s20))
        {
	        data = getConditionKind(gData.condition01_20);
	        if (data >= gData.count01_20)
	        {
		        Data.cg01_s20 = true;
	        }
        }

        //CG01_S21
        if (!(Data.cg01_s21))
        {
	        data = getConditionKind(gData.condition01_21);
	        if (data >= gData.count01_21)
	        {
		        Data.cg01_s21 = true;
	        }
        }

        //CG01_S22
        if (!(Data.cg01_s22))
        {
	        data = getConditionKind(gData.condition01_22);
	        if (data >= gData.count01_22)
	        {
		        Data.cg01_s22 = true;
	        }
        }

        #endregion
    }

    /// <summary>
    /// Maps a condition code to a Data stat: 0 to 2 play counts, 3 to 9 bests, 10 to 15 running
    /// totals, 16 and 17 heart counts. Any other code returns 0, so a slot with such a code unlocks
    /// only when its count is 0 or less.
    /// </summary>
    public static int getConditionKind(int c)
    {
	    int count = 0;

	    switch (c)
	    {
	            case 0:
		            count = Data.PlayCount;
		            break;
                case 1:
                    count = Data.PlayCountN;
	                break;
                case 2:
                    count = Data.PlayCountH;
		            break;
                case 3:
                    count = Data.BestPoint;
	                break;
                case 4:
                    count = Data.BestJump;
		            break;
                case 5:
                    count = Data.BestCombo;
	                break;
                case 6:
                    count = Data.BestPerfect;
                    break;
                case 7:
                    count = Data.BestGreat;
		            break;
                case 8:
                    count = Data.BestGood;
		            break;
                case 9:
                    count = Data.BestMiss;
		            break;
                case 10:
                    count = Data.PerfectCount;
		            break;
                case 11:
                    count = Data.GreatCount;
		            break;
                case 12:
                    count = Data.GoodCount;
		            break;
                case 13:
                    count = Data.MissCount;
		            break;
                case 14:
                    count = Data.TotalPoint;
		            break;
                case 15:
                    count = Data.TotalJump;
		            break;
                case 16:
                    count = Data.HeartAppear;
		            break;
                case 17:
                    count = Data.HeartGet;
		            break;
	            
	    }
	    return count;
    }
}
