/*
 * A camera image effect that builds a bloom pyramid and then tone-maps the frame with it. Start
 * turns the component off when image effects or any of the three shaders are unsupported, and
 * picks an HDR render-texture format when the platform has one. Every Update and every
 * OnRenderImage sets the tonemap shader keywords from the three Use flags and recomputes the
 * film-curve and colour-matrix constants in FilmPostSetConstants. Rendering thresholds the source
 * to half size, blurs it down to 1/64, blends it back up to 1/4 and hands that to the final
 * tonemap blit. Materials are created on first use and destroyed in OnDisable.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
[ImageEffectAllowedInSceneView]
public class UEHDRProcess : MonoBehaviour
{
    public Shader bloomShader;
    public Shader bloomSimpleShader;

    [Range(25, 200)]
    public int screenPercentage = 100;

    /// <summary>
    /// Sent to pass 0 as _BloomThreshold on every frame.
    /// </summary>
    [Range(-1.0f, 2.0f)]
    public float bloomthreshold = 0.8f;

    [Range(0.0f, 5.0f)]
    public float bloomIntensity = 1.0f;

    /// <summary>
    /// Scales both blur sample offsets: at 1.0 the down pass gets 2.64 and the up pass gets 1.32,
    /// and at 0 both offsets are zero.
    /// </summary>
    [Range(0.0f, 4.0f)]
    public float blurSpread = 1.0f;

    /// <summary>
    /// Each tint weights one level of the pyramid while it is blended back up. Only RGB is used,
    /// and each is multiplied by bloomIntensity; bloom2Tint also gets an extra factor of 0.5.
    /// </summary>
    [ColorUsage(false, true, 0f, 100f, 0.01f, 10f)]
    public Color bloom2Tint = Color.gray;
    [ColorUsage(false, true, 0f, 100f, 0.01f, 10f)]
    public Color bloom3Tint = Color.gray;
    [ColorUsage(false, true, 0f, 100f, 0.01f, 10f)]
    public Color bloom4Tint = Color.gray;
    [ColorUsage(false, true, 0f, 100f, 0.01f, 10f)]
    public Color bloom5Tint = Color.gray;

    /// <summary>
    /// Where exposure ends up depends on the flags: it goes into the colour-matrix rows, into the
    /// white point alone, or into the three shadow-tint vectors.
    /// </summary>
    public float Exposure = 1.0f;
    public bool UseColorMatrix;
    public bool UseShadowTint;
    public bool UseContrast = true;
    /// <summary>
    /// Clamped and then raised by 1, so the slope of the linear middle of the curve runs from 1 to
    /// 2. The default 0.03 gives 1.03.
    /// </summary>
    [Range(0f, 1f)]
    public float FilmContrast = 0.03f;
    /// <summary>
    /// Becomes (1 - amount) * 0.18, clamped to [0.0225, 0.16875]. The default 0.55 gives 0.081, the
    /// fraction of the linear span at which the toe starts.
    /// </summary>
    [Range(0f, 1f)]
    public float FilmToeAmount = 0.55f;
    /// <summary>
    /// Becomes 1 - max(1/32, 1 - amount) * 0.82. The default 0.88 gives 1 - 0.12 * 0.82 = 0.9016,
    /// and any amount above 31/32 stops at about 0.974.
    /// </summary>
    [Range(0f, 1f)]
    public float FilmHealAmount = 0.88f;
    /// <summary>
    /// Used as a power of two, so the default 4 makes the curve reach out to an input of 16.
    /// </summary>
    [Range(1f, 4f)]
    public float FilmDynamicRange = 4f;
    /// <summary>
    /// Blends each mixer row between the column average (0, greyscale) and the row itself (1);
    /// values up to 2 extrapolate past the row.
    /// </summary>
    [Range(0f, 2f)]
    public float FilmSaturation = 1f;

    /// <summary>
    /// Each mixer row is rescaled so its components sum to 1 before use, which keeps the overall
    /// brightness of a row unchanged.
    /// </summary>
    public  Color FilmChannelMixerRed   = Color.red;
    public  Color FilmChannelMixerGreen = Color.green;
    public  Color FilmChannelMixerBlue  = Color.blue;
    /// <summary>
    /// Rescaled so its Rec. 709 luma is 1; the default white stays (1,1,1).
    /// </summary>
    public  Color FilmWhitePoint        = Color.white;
    /// <summary>
    /// Blended from the white point towards this colour by FilmShadowTintAmount, then normalised to
    /// luma 1 like the white point.
    /// </summary>
    public Color FilmShadowTint         = Color.white;
    /// <summary>
    /// Multiplied by 64 and by the Rec. 709 luma weights to give ColorShadow_Luma.
    /// </summary>
    [Range(0f, 1f)]
    public float FilmShadowTintBlend    = 1f;
    [Range(0f, 1f)]
    public float FilmShadowTintAmount   = 1f;

    public Shader tonemapShader;

    /// <summary>
    /// Created lazily by the properties below. They are hidden and not saved with the scene, so
    /// OnDisable must destroy them.
    /// </summary>
    protected Material _BloomMaterial;
    protected Material _BloomSimpleMaterial;
    protected Material _TonemapMaterial;

    /// <summary>
    /// Start replaces this with Default on platforms that lack HDR render textures.
    /// </summary>
    private RenderTextureFormat _RTformat = RenderTextureFormat.DefaultHDR;

    private void Start()
    {
        // Without image-effect support nothing else is set up, and the effect stays disabled.
        if (!SystemInfo.supportsImageEffects)
        {
            enabled = false;
            return;
        }

        // This does not return, so the texture format is still chosen even when a shader is
        // unsupported.
        if (!tonemapShader.isSupported || !bloomShader.isSupported || !bloomSimpleShader.isSupported)
        {
            enabled = false;
        }

        if (SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.DefaultHDR))
        {
            _RTformat = RenderTextureFormat.DefaultHDR;
        }
        else
        {
            _RTformat = RenderTextureFormat.Default;
        }
    }

    /// <summary>
    /// Builds the material on first access. After OnDisable destroys it, Unity's null comparison
    /// reports the destroyed object as null, so the next access builds a new one.
    /// </summary>
    protected Material TonemapMaterial {
        get {
            if (_TonemapMaterial == null) {
                _TonemapMaterial = new Material(tonemapShader);
                _TonemapMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return _TonemapMaterial;
        }
    }

    protected Material BloomMaterial {
        get {
            // Above LOD 200 the full bloom shader is used, otherwise the simple one. If the LOD
            // changes at runtime, both materials can exist, which is why OnDisable destroys both.
            if (Shader.globalMaximumLOD > 200) {
                if (_BloomMaterial == null) {
                    _BloomMaterial = new Material(bloomShader);
                    _BloomMaterial.hideFlags = HideFlags.HideAndDontSave;
                }
                return _BloomMaterial;
            }
            else {
                if (_BloomSimpleMaterial == null) {
                    _BloomSimpleMaterial = new Material(bloomSimpleShader);
                    _BloomSimpleMaterial.hideFlags = HideFlags.HideAndDontSave;
                }
                return _BloomSimpleMaterial;

            }
        }
    }
    protected virtual void OnDisable()
    {
        if (_TonemapMaterial)
        {
            DestroyImmediate(_TonemapMaterial);
        }
        if (_BloomMaterial)
        {
            DestroyImmediate(_BloomMaterial);
        }
        if (_BloomSimpleMaterial)
        {
            DestroyImmediate(_BloomSimpleMaterial);
        }
    }

    private void OnEnable()
    {

    }
    /// <summary>
    /// With ExecuteInEditMode this also runs in the editor, which keeps the keywords and constants
    /// current while no frame is being rendered.
    /// </summary>
    protected virtual void Update()
    {
        UpdateShaderDefine();
    }
    void UpdateShaderDefine()
    {
        if (UseColorMatrix)
        {
            TonemapMaterial.EnableKeyword("USE_COLOR_MATRIX");
        }
        else
        {
            TonemapMaterial.DisableKeyword("USE_COLOR_MATRIX");
        }

        if (UseShadowTint)
        {
            TonemapMaterial.EnableKeyword("USE_SHADOW_TINT");
        }
        else
        {
            TonemapMaterial.DisableKeyword("USE_SHADOW_TINT");
        }

        if (UseContrast)
        {
            TonemapMaterial.EnableKeyword("USE_CONTRAST");
        }
        else
        {
            TonemapMaterial.DisableKeyword("USE_CONTRAST");
        }
        // Must follow the keyword updates because FilmPostSetConstants packs different values
        // depending on the same three flags.
        FilmPostSetConstants();
    }

    /// <summary>
    /// The attribute makes the destination and every later image effect run in LDR, since this pass
    /// maps HDR values down.
    /// </summary>
    [ImageEffectTransformsToLDR]
    protected virtual void OnRenderImage(RenderTexture source, RenderTexture dest)
    {
        // With no source the destination is left untouched.
        if (source == null)
        {
            return;
        }
        UpdateShaderDefine();
        this.ProcessTonemapInternal(source, dest);
    }

    /// <summary>
    /// Runs the bloom down and up chains, then the final tonemap. Downsample sizes come from
    /// integer division: at 1920x1080 they are 960x540, 480x270, 240x135, 120x67, 60x33 and 30x16.
    /// The up chain reuses the 1/32, 1/16, 1/8 and 1/4 sizes.
    /// </summary>
    protected void ProcessTonemapInternal(RenderTexture source, RenderTexture dest)
    {
        var screenWidth = source.width;
        var screenHeight = source.height;

        var v0 = RenderTexture.GetTemporary(screenWidth / 2, screenHeight / 2, 0, _RTformat);
        var v1 = RenderTexture.GetTemporary(screenWidth / 4, screenHeight / 4, 0, _RTformat);
        var v2 = RenderTexture.GetTemporary(screenWidth / 8, screenHeight / 8, 0, _RTformat);
        var v3 = RenderTexture.GetTemporary(screenWidth / 16, screenHeight / 16, 0, _RTformat);
        var v4 = RenderTexture.GetTemporary(screenWidth / 32, screenHeight / 32, 0, _RTformat);
        var v5 = RenderTexture.GetTemporary(screenWidth / 64, screenHeight / 64, 0, _RTformat);

        var v3_1 = RenderTexture.GetTemporary(screenWidth / 32, screenHeight / 32, 0, _RTformat);
        var v2_1 = RenderTexture.GetTemporary(screenWidth / 16, screenHeight / 16, 0, _RTformat);

        var v1_1 = RenderTexture.GetTemporary(screenWidth / 8, screenHeight / 8, 0, _RTformat);
        var v0_1 = RenderTexture.GetTemporary(screenWidth / 4, screenHeight / 4, 0, _RTformat);

        // Tells Unity that these textures are drawn into without being cleared or discarded first,
        // so it does not warn about the restore.
        source.MarkRestoreExpected();
        v1.MarkRestoreExpected();
        v2.MarkRestoreExpected();
        v3.MarkRestoreExpected();
        v4.MarkRestoreExpected();
        v5.MarkRestoreExpected();


        v3_1.MarkRestoreExpected();
        v2_1.MarkRestoreExpected();
        v1_1.MarkRestoreExpected();
        v0_1.MarkRestoreExpected();
        //Blit bloom

        BloomMaterial.SetFloat("_BloomThreshold", bloomthreshold);
        // Threshold pass: writes only the bright parts of the source into the half-size texture.
        Graphics.Blit(source, v0, BloomMaterial, 0);//PASS=0 find heigh light
        float sample_scale_up_mul = 1.32f;
        float sample_scale_down_mul = 2.64f;

        float sampleScaleDown = sample_scale_down_mul * blurSpread;
        float sampleScaleUp = sample_scale_up_mul * blurSpread;

        BloomMaterial.SetFloat("_BloomDownScale", sampleScaleDown);
        // Each blur pass halves the size again, so the chain ends at 1/64 of the source.
        Graphics.Blit(v0, v1, BloomMaterial, 1);//PASS=1 blur
        Graphics.Blit(v1, v2, BloomMaterial, 1);//PASS=1 blur
        Graphics.Blit(v2, v3, BloomMaterial, 1);//PASS=1 blur
        Graphics.Blit(v3, v4, BloomMaterial, 1);//PASS=1 blur
        Graphics.Blit(v4, v5, BloomMaterial, 1);//PASS=1 blur

        // Up passes read the smaller level from _BlurTex and the same-size level from the blit
        // source. BloomTintA and BloomTintB weight the two levels.
        BloomMaterial.SetVector("_BloomUpScales", new Vector4(sampleScaleUp, sampleScaleUp, 0, 0));
        BloomMaterial.SetTexture("_BlurTex", v5);

        Vector4 tempBlur4 = new Vector4(bloom4Tint.r, bloom4Tint.g, bloom4Tint.b, 0);
        Vector4 tempBlur5 = new Vector4(bloom5Tint.r, bloom5Tint.g, bloom5Tint.b, 0);
        tempBlur4 *= bloomIntensity;
        tempBlur5 *= bloomIntensity;
        BloomMaterial.SetVector("BloomTintA", tempBlur4);
        BloomMaterial.SetVector("BloomTintB", tempBlur5);
        // First up step: it combines 1/32 (tinted by bloom4Tint) with 1/64 (tinted by bloom5Tint),
        // both scaled by intensity, into 1/32.
        Graphics.Blit(v4, v3_1, BloomMaterial, 2);//PASS=2 UP

        tempBlur4 = new Vector4(bloom3Tint.r, bloom3Tint.g, bloom3Tint.b, 0);
        tempBlur4 *= bloomIntensity;
        // From this step on, the accumulated smaller level is passed with a weight of 1 because
        // its tints were already applied.
        tempBlur5 = new Vector4(1.0f, 1.0f, 1.0f, 0);
        BloomMaterial.SetVector("BloomTintA", tempBlur4);
        BloomMaterial.SetVector("BloomTintB", tempBlur5);

        BloomMaterial.SetTexture("_BlurTex", v3_1);
        // Combines 1/16 (tinted by bloom3Tint) with the previous result into v2_1 at 1/16.
        Graphics.Blit(v3, v2_1, BloomMaterial, 2);

        tempBlur4 = new Vector4(bloom2Tint.r, bloom2Tint.g, bloom2Tint.b, 0);
        tempBlur4 *= 0.5f * bloomIntensity;
        tempBlur5 = new Vector4(1.0f, 1.0f, 1.0f, 0);
        BloomMaterial.SetVector("BloomTintA", tempBlur4);
        BloomMaterial.SetVector("BloomTintB", tempBlur5);

        BloomMaterial.SetTexture("_BlurTex", v2_1);
        // Combines 1/8 (tinted at half of bloom2Tint times intensity) with the previous result
        // into v1_1 at 1/8.
        Graphics.Blit(v2, v1_1, BloomMaterial, 2);
        BloomMaterial.SetTexture("_BlurTex", v1_1);

        // Pass 3 merges the 1/4 blur level with the 1/8 result into the 1/4 texture given to the
        // tonemap.
        Graphics.Blit(v1, v0_1, BloomMaterial, 3);
        TonemapMaterial.SetTexture("_BlurTex", v0_1);

        // With no pass index, Blit draws every pass of the tonemap material over the
        // full-resolution source.
        Graphics.Blit(source, dest, TonemapMaterial);

        // All ten temporaries are taken and returned within each frame, and only after the final
        // blit has read v0_1.
        RenderTexture.ReleaseTemporary(v0);
        RenderTexture.ReleaseTemporary(v1);
        RenderTexture.ReleaseTemporary(v2);
        RenderTexture.ReleaseTemporary(v3);
        RenderTexture.ReleaseTemporary(v4);
        RenderTexture.ReleaseTemporary(v5);

        RenderTexture.ReleaseTemporary(v3_1);
        RenderTexture.ReleaseTemporary(v2_1);
        RenderTexture.ReleaseTemporary(v1_1);
        RenderTexture.ReleaseTemporary(v0_1);
    }

    /// <summary>
    /// Turns the inspector values into eight vectors for the tonemap material. It builds a colour
    /// matrix, a white point and a shadow tint, plus a curve with a toe, a linear middle of slope
    /// filmContrast through mid grey 0.18, and a shoulder up to 2^FilmDynamicRange.
    /// </summary>
    private void FilmPostSetConstants()
    {
        float expo = Exposure;
        Vector3 ColorWHITE = new Vector3(FilmWhitePoint.r, FilmWhitePoint.g, FilmWhitePoint.b);
        float saturation = Mathf.Clamp(FilmSaturation, 0f, 2f);
        Vector3 LumWeights = new Vector3(0.33333334F, 0.33333334F, 0.33333334F);
        Vector3 MatrixR = new Vector3(FilmChannelMixerRed.r, FilmChannelMixerRed.g, FilmChannelMixerRed.b);
        Vector3 MatrixG = new Vector3(FilmChannelMixerGreen.r, FilmChannelMixerGreen.g, FilmChannelMixerGreen.b);
        Vector3 MatrixB = new Vector3(FilmChannelMixerBlue.r, FilmChannelMixerBlue.g, FilmChannelMixerBlue.b);

        float filmContrast = Mathf.Clamp(FilmContrast, 0f, 1f);
        filmContrast = filmContrast + 1f;
        float filmDynamicRange = Mathf.Pow(2, FilmDynamicRange);

        float perceptualToeLerpStart = (1.0f - Mathf.Clamp(FilmToeAmount, 0f, 1f)) * 0.18f;
        perceptualToeLerpStart = Mathf.Clamp(perceptualToeLerpStart, 0.0225f, 0.16875f);
        float perceptualHealLerpStart = 1f - Mathf.Max(1f / 32f, 1f - Mathf.Clamp(FilmHealAmount, 0f, 1f)) * 0.82f;
        Vector3 shadowTintSRGB = new Vector3(FilmShadowTint.r, FilmShadowTint.g, FilmShadowTint.b);
        float shadowTintMul = Mathf.Clamp(FilmShadowTintBlend, 0f, 1f) * 64.0f;
        float shadowTintStrength = Mathf.Clamp(FilmShadowTintAmount, 0f, 1f);
        Vector3 ShadowTint1 = ColorWHITE + (shadowTintSRGB - ColorWHITE) * shadowTintStrength;

        // The tiny offset on each diagonal keeps the row sum from being zero when a mixer colour
        // is black, so the division below stays finite.
        MatrixR.x += 4.7683716e-07f;
        MatrixG.y += 4.7683716e-07f;
        MatrixB.z += 4.7683716e-07f;

        // Normalises each row to sum to 1; the default red row (1,0,0) stays about the same.
        MatrixR = MatrixR / Vector3.Dot(MatrixR, Vector3.one);
        MatrixG = MatrixG / Vector3.Dot(MatrixG, Vector3.one);
        MatrixB = MatrixB / Vector3.Dot(MatrixB, Vector3.one);

        Vector3 Luma = new Vector3(0.2126f, 0.7152f, 0.0722f);

        // The same tiny offset keeps the luma dot products nonzero for a black white point or
        // tint.
        float white_point = 4.7683716e-07f;
        ColorWHITE = ColorWHITE + new Vector3(white_point, white_point, white_point);
        ColorWHITE = ColorWHITE / Vector3.Dot(ColorWHITE, Luma);

        ShadowTint1 = ShadowTint1 + new Vector3(white_point, white_point, white_point);
        ShadowTint1 = ShadowTint1 / Vector3.Dot(ShadowTint1, Luma);

        // Each component is one third of a column sum of the normalised matrix. For the default
        // identity mixer this gives (1/3, 1/3, 1/3), the greyscale row used when saturation is 0.
        Vector3 Saturation = new Vector3(
            Vector3.Dot(LumWeights.x * new Vector3(MatrixR.x, MatrixG.x, MatrixB.x), Vector3.one),
            Vector3.Dot(LumWeights.y * new Vector3(MatrixR.y, MatrixG.y, MatrixB.y), Vector3.one),
            Vector3.Dot(LumWeights.z * new Vector3(MatrixR.z, MatrixG.z, MatrixB.z), Vector3.one));

        Vector3 ColorMatrixR_ColorCurveCd1, ColorMatrixG_ColorCurveCd3Cm3, ColorMatrixB_ColorCurveCm2;
        Vector3 ColorShadow_Luma, ColorShadow_Tint1, ColorShadow_Tint2;
        // Rows that no branch below assigns stay zero. Without the colour matrix or shadow tint,
        // only the B row carries a value (exposure times white).
        ColorMatrixR_ColorCurveCd1 = ColorMatrixG_ColorCurveCd3Cm3 = ColorMatrixB_ColorCurveCm2 = Vector3.zero;
        ColorShadow_Luma = Luma * shadowTintMul;
        ColorShadow_Tint1 = ColorWHITE;
        ColorShadow_Tint2 = ShadowTint1 - ColorWHITE;

        if (UseColorMatrix)
        {
            ColorMatrixR_ColorCurveCd1 = (Saturation + (MatrixR - Saturation) * saturation) * expo;
            ColorMatrixG_ColorCurveCd3Cm3 = (Saturation + (MatrixG - Saturation) * saturation) * expo;
            ColorMatrixB_ColorCurveCm2 = (Saturation + (MatrixB - Saturation) * saturation) * expo;
            // Without the shadow tint, the white point is folded into the matrix, scaling each row
            // by the matching white component.
            if (!UseShadowTint)
            {
                ColorMatrixR_ColorCurveCd1 *= ColorWHITE.x;
                ColorMatrixG_ColorCurveCd3Cm3 *= ColorWHITE.y;
                ColorMatrixB_ColorCurveCm2 *= ColorWHITE.z;
            }
        }
        else 
        {
            if (!UseShadowTint)
            {
                ColorMatrixB_ColorCurveCm2 = expo * ColorWHITE;
            }
            else
            {
                // With the shadow tint but no matrix, exposure is applied to the three shadow
                // vectors instead.
                ColorShadow_Luma *= expo;
                ColorShadow_Tint1 *= expo;
                ColorShadow_Tint2 *= expo;
            }
        }

        float toeD, toeA, shoulderB, shoulderD, shoulderE, shoulderF;

        float midLinearScale;
        float midLinearOffset;
        float toeStart;
        float toeALin;

        float perceptualMidGray = 0.18f;
        // Offset of the line y = filmContrast * x + midLinearScale, chosen so that the line passes
        // through (0.18, 0.18). With contrast 1.03 the offset is -0.0054.
        midLinearScale = perceptualMidGray - filmContrast * perceptualMidGray;
        // Where that line crosses y = 0, about 0.00524 here. shoulderEndX is where it reaches y =
        // 1, about 0.976.
        midLinearOffset = -midLinearScale / filmContrast;
        float shoulderEndX = (1f - midLinearScale) / filmContrast;
        float shoulderHealLength = shoulderEndX - midLinearOffset;
        // With the default heal value 0.9016 the shoulder starts at about x = 0.881, y = 0.902.
        // With the toe value 0.081 the toe starts at about x = 0.084, y = 0.081.
        float shoulderHealStart = midLinearOffset + perceptualHealLerpStart * shoulderHealLength;
        float shoulderHealY = shoulderHealStart * filmContrast + midLinearScale;
        float toeLinearStart = midLinearOffset + perceptualToeLerpStart * shoulderHealLength;
        float toeLinearStartY = toeLinearStart * filmContrast + midLinearScale;


        float xPosB = filmDynamicRange - shoulderHealStart;
        float yPosB = shoulderHealStart - toeLinearStart;
        float yDiffB = shoulderHealY - toeLinearStartY;
        // Both points lie on the same line, so this slope equals filmContrast.
        float deltaYPosXPosB = yDiffB / yPosB;
        float yOffsetFromXPosOne = 1f - shoulderHealY;
        float yPosA = toeLinearStartY;
        float yPosC = toeLinearStart;
        float A = (-yOffsetFromXPosOne + deltaYPosXPosB * xPosB) / (deltaYPosXPosB * xPosB);
        float B = -yPosA + deltaYPosXPosB * yPosC;
        float C = deltaYPosXPosB * yPosC;
        // Reduces to -midLinearScale divided by filmContrast times the toe start, about 0.0054 /
        // 0.0864 = 0.0625 with the defaults. When FilmContrast is 0, midLinearScale is 0 and this
        // is 0.
        float xPosDelta = B / C;

        if (UseContrast)
        {
            toeALin = yOffsetFromXPosOne / A;
            toeD = -shoulderHealStart * (yOffsetFromXPosOne / A);
            toeA = yOffsetFromXPosOne / (deltaYPosXPosB * A) - shoulderHealStart;
            shoulderF = shoulderHealStart;
            shoulderD = deltaYPosXPosB;
            toeStart = toeLinearStart;
            shoulderE = toeLinearStartY - toeLinearStart * deltaYPosXPosB;

            // A zero xPosDelta would divide by zero, so the toe terms are zeroed and shoulderEndX
            // falls back to 1.
            if (xPosDelta != 0)
            {
                shoulderB = -yPosA / xPosDelta;
                shoulderEndX = yPosA / (deltaYPosXPosB * xPosDelta);
            }
            else
            {
                shoulderB = 0;
                shoulderEndX = 1f;
                toeStart = 0f;
                shoulderE = 0f;
            }
        }
        else
        {
            toeALin = yOffsetFromXPosOne / A;
            toeD = -shoulderHealStart * (yOffsetFromXPosOne / A);
            toeA = yOffsetFromXPosOne / (deltaYPosXPosB * A) - shoulderHealStart;
            shoulderD = 0f;
            shoulderF = shoulderHealStart;
            toeStart = 0f;
            shoulderE = 0f;
            shoulderB = 0f;
            shoulderEndX = 0f;
        }

        // The fourth component of each vector carries one curve term, so the matrix rows and the
        // curve share uniforms. The uniform names give the order.
        Vector4 ColorMatrixR_ColorCurveCd1_ld = new Vector4(ColorMatrixR_ColorCurveCd1.x, ColorMatrixR_ColorCurveCd1.y, ColorMatrixR_ColorCurveCd1.z, shoulderB);
        Vector4 ColorMatrixG_ColorCurveCd3Cm3_ld = new Vector4(ColorMatrixG_ColorCurveCd3Cm3.x, ColorMatrixG_ColorCurveCd3Cm3.y, ColorMatrixG_ColorCurveCd3Cm3.z, shoulderE);
        Vector4 ColorMatrixB_ColorCurveCm2_ld = new Vector4(ColorMatrixB_ColorCurveCm2.x, ColorMatrixB_ColorCurveCm2.y, ColorMatrixB_ColorCurveCm2.z, shoulderD);
        Vector4 ColorCurve_Cm0Cd0_Cd2_Ch0Cm1_Ch3_ld = new Vector4(toeStart, shoulderEndX, shoulderF, toeA);
        Vector4 ColorCurve_Ch1_Ch2_ld = new Vector4(toeALin, toeD, 0, 0);
        Vector4 ColorShadow_Luma_ld = new Vector4(ColorShadow_Luma.x, ColorShadow_Luma.y, ColorShadow_Luma.z, 0);
        Vector4 ColorShadow_Tint1_ld = new Vector4(ColorShadow_Tint1.x, ColorShadow_Tint1.y, ColorShadow_Tint1.z, 0);
        Vector4 ColorShadow_Tint2_ld = new Vector4(ColorShadow_Tint2.x, ColorShadow_Tint2.y, ColorShadow_Tint2.z, 0);

        // These are uploaded every frame whether or not the keywords use them.
        TonemapMaterial.SetVector("ColorMatrixR_ColorCurveCd1", ColorMatrixR_ColorCurveCd1_ld);
        TonemapMaterial.SetVector("ColorMatrixG_ColorCurveCd3Cm3", ColorMatrixG_ColorCurveCd3Cm3_ld);
        TonemapMaterial.SetVector("ColorMatrixB_ColorCurveCm2", ColorMatrixB_ColorCurveCm2_ld);
        TonemapMaterial.SetVector("ColorCurve_Cm0Cd0_Cd2_Ch0Cm1_Ch3", ColorCurve_Cm0Cd0_Cd2_Ch0Cm1_Ch3_ld);
        TonemapMaterial.SetVector("ColorCurve_Ch1_Ch2", ColorCurve_Ch1_Ch2_ld);
        TonemapMaterial.SetVector("ColorShadow_Luma", ColorShadow_Luma_ld);
        TonemapMaterial.SetVector("ColorShadow_Tint1", ColorShadow_Tint1_ld);
        TonemapMaterial.SetVector("ColorShadow_Tint2", ColorShadow_Tint2_ld);
    }

}
