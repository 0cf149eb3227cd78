/*
 * Provides two profiling aids for use in the editor. ProfileInfo is a lazily created component
 * that, in the Windows editor, toggles a profile mode with Left Shift+F12. In that mode keypad
 * keys dump asset lists to text files, switch a once-per-second refresh of per-type memory totals,
 * or unload unused assets and force a garbage collection. Display_MemoryType fills sbInfo from
 * Get_AssetMemory, and OnGUI only draws that buffer. Profiling is a static stopwatch keyed by
 * string id: BeginProfiling stores a start time and EndProfiling logs the elapsed seconds with a
 * color by duration and a running total.
 */
using UnityEngine;
using System.Linq;
using System.IO;
using System.Text;

using UnityEngine.Profiling;


using System;
using System.Collections.Generic;
/// <summary>
/// 프로파일러 기능이오니...
/// 실시간 메모리 체크.
/// </summary>

public class ProfileInfo : MonoBehaviour
{
    private static ProfileInfo instance_ = null;
    /// <summary>
    /// Reference size for the overlay. Only its y value feeds the converted size, and a screen of
    /// exactly this size skips the conversion.
    /// </summary>
    private Vector2 resolution = new Vector2(1024.0f, 720.0f);
    Vector2 resolution_Convert = Vector2.zero;


    private class MemoryInfo
    {
        public float levelMemory;
        public float characterMemory;
        public float effectMemory;
        public float fontMemory;
        public float uiMemory;
        public float etcMemory;

        public MemoryInfo()
        {
            Reset();
        }

        public void Reset()
        {
            levelMemory = 0.0f;
            characterMemory = 0.0f;
            effectMemory = 0.0f;
            fontMemory = 0.0f;
            uiMemory = 0.0f;
            etcMemory = 0.0f;
        }
    }

    private bool isProfileInfo;
    private bool isDisplay;
    StringBuilder sbInfo;
    MemoryInfo memInfo;

    Vector2 origin_resolution = Vector2.zero;

    public static ProfileInfo instance
    {
        get
        {
            if(instance_ == null)
            {
                // Uses an existing ProfileInfo in the scene, or creates a GameObject named
                // ProfileInfo to hold a new one.
                instance_ = FindObjectOfType<ProfileInfo>();
                if (instance_ == null)
                {
                    GameObject empty_node = new GameObject();
                    empty_node.name = "ProfileInfo";
                    instance_ = empty_node.gameObject.AddComponent<ProfileInfo>();
                }
            }
            return instance_;
        }
    }

    void Awake()
    {
        sbInfo = new StringBuilder(string.Empty);
        memInfo = new MemoryInfo();

        if (origin_resolution.x == 0.0f  || origin_resolution.y == 0.0f )
            origin_resolution = new Vector2(Screen.width, Screen.height);

        if ( Screen.height != resolution.y || Screen.width != resolution.x )
        {
            // Keeps the screen's aspect ratio at a 720-pixel height: a 1920x1080 screen gives
            // 1.777…, so the converted size is 1280x720. When the screen already matches,
            // resolution_Convert stays zero and OnGUI's label starts at the top-left corner.
            float ratio_aspect = origin_resolution.x / origin_resolution.y;
            resolution_Convert.x = (int)(resolution.y * ratio_aspect);
            resolution_Convert.y = (int)resolution.y;
        }
        isProfileInfo = false;
        isDisplay = false;
        // Starts the per-second refresh at once. Update cancels it on the next frame while profile
        // mode is off, but only in the Windows editor, since elsewhere Update returns first.
        InvokeRepeating("Display_MemoryType", 0f, 1f);
    }
    void Destroy()
    {
        GameObject.Destroy(this.gameObject);
    }
    
    void Update()
    {
        if(Application.platform != RuntimePlatform.WindowsEditor)
        {
            return;
        }

        // Needs Left Shift held while F12 is pressed in the same frame.
        if (Input.GetKeyDown(KeyCode.F12) && Input.GetKey(KeyCode.LeftShift))
        {
            isProfileInfo = !isProfileInfo;
            Debug.LogWarning("PROFILE MODE: ==== " + isProfileInfo);
        }

        if (isProfileInfo)
        {
            CheatInputKey();
        }
        else
        {
            // Runs every frame while profile mode is off, keeping the refresh stopped and the
            // display text empty. Turning the mode back on does not restart the refresh until
            // Keypad0 toggles it.
            CancelInvoke("Display_MemoryType");
            isDisplay = false;
            Clear_StringBuilder(sbInfo);
        }
    }


    /// <summary>
    /// Profiling CHEAT-OPTION
    /// </summary>
    public void CheatInputKey()
    {
        // The else-if chain runs at most one action per frame, checked in the order Keypad7,
        // Keypad0, Keypad9.
        if(Input.GetKeyDown(KeyCode.Keypad7))
        {
            StreamWrite_Profile_AssetMemoryList( typeof(Texture), @"D:\Doc\Profile_Output_txt\Profiling_Memory_List_Texture" );
            StreamWrite_Profile_AssetMemoryList( typeof(AnimationClip), @"D:\Doc\Profile_Output_txt\Profiling_Memory_List_AnimationClip" );
            StreamWrite_Profile_AssetMemoryList( typeof(AudioClip), @"D:\Doc\Profile_Output_txt\Profiling_Memory_List_AudioClip" );
        }
        else if(Input.GetKeyDown(KeyCode.Keypad0))
        {
            isDisplay = !isDisplay;
            Debug.LogWarning("PROFILE Display: ==== " + isDisplay );
            if (isDisplay)
            {
                InvokeRepeating("Display_MemoryType", 0f, 1f);
            }
            else
            {
                CancelInvoke("Display_MemoryType");
            }
        }
        else if( Input.GetKeyDown(KeyCode.Keypad9) )
        {
            ResourceFree();
        }

    }

    private void ResourceFree()
    {
        // UnloadUnusedAssets starts an asynchronous operation that is not awaited before the
        // collection runs.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// 타입별 메모리 체크.
    /// </summary>
    private void Display_MemoryType()
    {
        memInfo.Reset();

        // ** textype 
        float tex_type = Get_AssetMemory( typeof(Texture) );
        float mesh_type = Get_AssetMemory( typeof(Mesh) );
        float material_type = Get_AssetMemory( typeof(Material) );
        float anim_type = Get_AssetMemory( typeof(AnimationClip) );
        float audio_type = Get_AssetMemory( typeof(AudioClip) );
        // The total adds the five type sums in bytes, with material included even though its own
        // line is printed in KB.
        float total_memory = tex_type + mesh_type + material_type + anim_type + audio_type;

        Clear_StringBuilder(sbInfo);
        sbInfo.Append("[Memory Texture]\n");
        sbInfo.Append("-------------------------------------------\n");
        // Dividing by 1048576 (2^20) gives MB, and the #,##0 format prints whole numbers with
        // group separators, so 1,572,864,000 bytes prints as 1,500 MB.
        sbInfo.Append("   Teature Memory      - "); sbInfo.Append((tex_type / 1048576.0f).ToString("#,##0")); sbInfo.Append(" MB\n");
        sbInfo.Append("   Mesh Memory       - "); sbInfo.Append((mesh_type / 1048576.0f).ToString("#,##0")); sbInfo.Append(" MB\n");
        sbInfo.Append("   Material Memory   - "); sbInfo.Append((material_type / 1024.0f).ToString("#,##0")); sbInfo.Append(" KB\n");
        sbInfo.Append("   AnimClip Memory   - "); sbInfo.Append((anim_type / 1048576.0f).ToString("#,##0")); sbInfo.Append(" MB\n");
        sbInfo.Append("   AudioClip Memory  - "); sbInfo.Append((audio_type / 1048576.0f).ToString("#,##0")); sbInfo.Append(" MB\n");
        sbInfo.Append("-------------------------------------------\n");
        sbInfo.Append("Total Memory         - "); sbInfo.Append((total_memory / 1048576.0f).ToString("#,##0")); sbInfo.Append(" MB\n\n");

        // ** Folder 
        sbInfo.Append("[Folder Texture]\n");
        sbInfo.Append("-------------------------------------------\n");
        sbInfo.Append("   Level Memory     - "); sbInfo.Append((memInfo.levelMemory / 1048576.0f).ToString("#,##0")); sbInfo.Append(" MB\n");
        sbInfo.Append("   Character Memory - "); sbInfo.Append((memInfo.characterMemory / 1048576.0f).ToString("#,##0")); sbInfo.Append(" MB\n");
        sbInfo.Append("   Effect Memory    - "); sbInfo.Append((memInfo.effectMemory / 1048576.0f).ToString("#,##0")); sbInfo.Append(" MB\n");
        sbInfo.Append("   UI Memory        - "); sbInfo.Append((memInfo.uiMemory / 1048576.0f).ToString("#,##0")); sbInfo.Append(" MB\n");
        sbInfo.Append("   Font Memory      - "); sbInfo.Append((memInfo.fontMemory / 1048576.0f).ToString("#,##0")); sbInfo.Append(" MB\n");
        sbInfo.Append("   Etc Memory      - "); sbInfo.Append((memInfo.etcMemory / 1048576.0f).ToString("#,##0")); sbInfo.Append(" MB\n");

    }

    /// <summary>
    /// StringBuilder Clear. 
    /// </summary>
    private void Clear_StringBuilder( StringBuilder _sb)
    {
        if (null == _sb) return;
        // Length is zeroed before Capacity because setting Capacity below the current Length
        // throws. With both at zero the builder shrinks to an empty buffer for the next fill.
        _sb.Length = 0;
        _sb.Capacity = 0;
    }

    /// <summary>
    /// Return Asset Type Memory Info
    /// </summary>
    float Get_AssetMemory( Type _type ) 
    {
        float type_memory = 0;
        // Objects are sorted by runtime size in ascending order and the loop walks from the end,
        // so sizes are added largest first. Objects whose name starts with d_ are left out.
        List<UnityEngine.Object> obj_list = Resources.FindObjectsOfTypeAll( _type ).OrderBy( Profiler.GetRuntimeMemorySizeLong ).ToList();
        if(null == obj_list)
        {
            LogMgr.Log(LogEnum.Default, "검색된 Asset이 없습니다.");
            return type_memory;
        }

        for (int i = obj_list.Count - 1; i >= 0; i--)
        {
            if (!obj_list[i].name.StartsWith("d_"))
            {
                // The long byte count is held in a float, so the sum is in bytes.
                float objSize = Profiler.GetRuntimeMemorySizeLong(obj_list[i]);
                type_memory += objSize;
            }
        }

        return type_memory;
    }

    /// <summary>
    /// StreamWriter Memory List Profile_XX.txt
    /// </summary>
    private void StreamWrite_Profile_AssetMemoryList( Type _type, string _strSaveFullPath )
    {
        List<UnityEngine.Object> obj_list = Resources.FindObjectsOfTypeAll(_type).OrderBy(Profiler.GetRuntimeMemorySizeLong).ToList();
        if (null == obj_list)
        {
            LogMgr.Log(LogEnum.Default, "검색된 Asset이 없습니다.");
            return;
        }
        // The name starts empty, so the current scene name is always fetched and appended: a base
        // path X in scene Town becomes X_Town.txt.
        string cur_scene_name = string.Empty;
        if(cur_scene_name.Length == 0 )
            cur_scene_name = CommonMethod.GetCurrentSceneName();

        _strSaveFullPath = string.Format( "{0}_{1}.txt" , _strSaveFullPath, cur_scene_name );

        StringBuilder sb = new StringBuilder(string.Empty);

        StreamOut_Text( _strSaveFullPath, sb );
        LogMgr.Log(LogEnum.Default, "Texture Inspect: \n" + sb.ToString() );
    }

    /// <summary>
    /// Save Text File.
    /// </summary>
    private void StreamOut_Text(string _strFullPath, StringBuilder _sb)
    {
        // The false argument overwrites any existing file, and the text is written as UTF-8.
        StreamWriter writer = new StreamWriter(_strFullPath, false, Encoding.UTF8);
        // Replace changes the passed builder in place and returns it, so the caller's builder also
        // ends up with CRLF line breaks.
        StringBuilder replacedStringBuilder =  _sb.Replace("\n", "\r\n");
        writer.Write(replacedStringBuilder.ToString());
        writer.Close();
    }

    private void OnGUI()
    {
        if( !isProfileInfo || !isDisplay )
            return;

        int sw = 0;
        int sh = 0;
        sw = (int)resolution_Convert.x;
        sh = (int)resolution_Convert.y;

        GUIStyle guiStyle = new GUIStyle();

        // The label box is 200x500 pixels, placed at 70% of the converted width and 10% of its
        // height: at 1280x720 that is x 896, y 72.
        Rect rect = new Rect(sw * 0.7f, sh * 0.1f, 200, 500);
        guiStyle.alignment = TextAnchor.UpperLeft;
        guiStyle.fontSize = 16;
        guiStyle.normal.textColor =  Color.yellow;
        GUI.Label(rect, sbInfo.ToString(), guiStyle);

    }

}
public static class Profiling
{
    /// <summary>
    /// Conditional removes calls to this method from code compiled without the ENABLE_LOGS symbol.
    /// </summary>
    [System.Diagnostics.Conditional("ENABLE_LOGS")]
    public static void BeginProfiling( string id_ )
    {
        // A repeated Begin for an id that is still open is logged and ignored, keeping the first
        // start time.
        if( dic_time.ContainsKey(id_) )
        {
            LogMgr.Log(LogEnum.Profiling, "Wrong Begin Profiling id : {0}", id_);
            return;
        }

        dic_time.Add( id_, System.DateTime.Now );
        
    }


    [System.Diagnostics.Conditional("ENABLE_LOGS")]
    public static void EndProfiling( string id_ )
    {
        if (dic_time.ContainsKey(id_) == false)
        {
            LogMgr.Log(LogEnum.Profiling, "Wrong End Profiling id : {0}", id_);
            return;
        }

        double profile_time = (System.DateTime.Now - dic_time[id_]).TotalSeconds;
        // delta_time is a running sum over every id ended so far and is never reset here.
        delta_time += profile_time;
        
        // The three assignments give red above 1.00 s, yellow from 0.30 to 1.00 s, green from 0.10
        // to under 0.30 s, and grey below 0.10 s, so 0.5 s ends yellow.
        text_color = (profile_time > 1.00f) ? alert_color : warning_color;
        text_color = (profile_time < 0.30f) ? notice_color : text_color;
        text_color = (profile_time < 0.10f) ? default_color : text_color;

        LogMgr.Log(LogEnum.Profiling, "{0} Profiling ID : {1}, Time : {2}, total_time : {3}</color>", text_color, id_, profile_time, delta_time);

        // Removing the entry lets the same id be profiled again.
        dic_time.Remove(id_);
    }

    private static Dictionary<string, System.DateTime> dic_time = new Dictionary<string, System.DateTime>();
    private static string default_color = "<color=grey>";
    private static string notice_color = "<color=green>";
    private static string warning_color = "<color=yellow>";
    private static string alert_color = "<color=red>";
    /// <summary>
    /// Static field initializers run in textual order, so default_color is already set when
    /// text_color copies it.
    /// </summary>
    private static string text_color = default_color;
    private static double delta_time = 0.0f;
}
