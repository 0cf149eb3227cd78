/*
 * Pushes sky and ground ambient colors, the reflection probe intensity and a lookup texture into
 * global shader properties every frame, in edit mode too. Start and OnEnable cache the probe and
 * load the texture from Resources, Update publishes the values, and OnDisable zeroes the colors,
 * resets intensity to 1 and clears the init flag so the texture is set again after re-enabling.
 */
using UnityEngine;

[ExecuteInEditMode, RequireComponent(typeof(ReflectionProbe))]
public class UE4SkyLight : MonoBehaviour
{
    [Range(0, 1)]
    public float LightIntensity = 0.3f;
    public Color SkyColor = Color.white;
    [Range(0, 4)]
    public float SkyIntensity = 1;
    public Color GroundColor = Color.gray;
    [Range(0, 4)]
    public float GroundIntensity = 1;

    private ReflectionProbe _probe;

    // LUTs
    private Texture2D _ue4PBRLUT;
    private bool _isInitialized;

    private void Start()
    {
        InitSkyLight();
    }

    void OnEnable()
    {
        InitSkyLight();
    }

    void OnDisable()
    {
        DisableSkyLight();
        _isInitialized = false;
    }

    void Update()
    {
        UpdateSkyLight();
    }

    private void UpdateSkyLight()
    {
        // Raising each channel to the power 2.2 moves it from gamma to linear before scaling, e.g.
        // r=0.5 with SkyIntensity 1 and LightIntensity 0.3 gives about 0.218*0.3 ≈ 0.065.
        float skyColorR = Mathf.Pow(SkyColor.r, 2.2f) * SkyIntensity * LightIntensity;
        float skyColorG = Mathf.Pow(SkyColor.g, 2.2f) * SkyIntensity * LightIntensity;
        float skyColorB = Mathf.Pow(SkyColor.b, 2.2f) * SkyIntensity * LightIntensity;
        float groundColorR = Mathf.Pow(GroundColor.r, 2.2f) * GroundIntensity * LightIntensity;
        float groundColorG = Mathf.Pow(GroundColor.g, 2.2f) * GroundIntensity * LightIntensity;
        float groundColorB = Mathf.Pow(GroundColor.b, 2.2f) * GroundIntensity * LightIntensity;

        Vector4 c_SkyVec = new Vector4(skyColorR, skyColorG, skyColorB, 1);
        Vector4 c_GroundVec = new Vector4(groundColorR, groundColorG, groundColorB, 1);

        Shader.SetGlobalVector("_UE4SkyColor", c_SkyVec);
        Shader.SetGlobalVector("_UE4GroundColor", c_GroundVec);

        // Without a cached probe, shaders get an intensity of 1.
        if (_probe != null)
            Shader.SetGlobalFloat("_UE4ReflectionProbeIntensity", _probe.intensity);
        else
            Shader.SetGlobalFloat("_UE4ReflectionProbeIntensity", 1);

        // The texture is published only once per enable cycle; if loading returned null, nothing
        // is set and the texture is not reloaded until the next OnEnable.
        if (_ue4PBRLUT != null && !_isInitialized)
        {
            Shader.SetGlobalTexture("_PBRLUT", _ue4PBRLUT);
            _isInitialized = true;
        }
    }

    private void InitSkyLight()
    {
        if (_probe == null)
            _probe = GetComponent<ReflectionProbe>();

        if (_ue4PBRLUT == null)
            _ue4PBRLUT = Resources.Load("LookUpTables/UE4PBRLUT") as Texture2D;


    }

    private void DisableSkyLight()
    {
        Shader.SetGlobalFloat("_UE4ReflectionProbeIntensity", 1);
        Shader.SetGlobalVector("_UE4SkyColor", Vector4.zero);
        Shader.SetGlobalVector("_UE4GroundColor", Vector4.zero);
        _probe = null;
    }
}
