/*
 * Drives a health bar slider on the same object. Awake caches the slider, transform and main
 * camera, then hides the object. Callers assign a target and push health values: SetHp can only
 * lower the fill, RecoveryHP sets it in either direction, and ResetHP refills it. OnDisable clears
 * the target.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Hpbar : MonoBehaviour 
{
	/*--------------------
    - UI
    --------------------*/
	private UISlider hpBar;
	private Transform trans;
	private Camera mainCam;

    public GameObject targetPos;
    private bool useThisUpdate = true;

    void Awake()
    {
		hpBar = GetComponent<UISlider>();
        trans = transform;
        mainCam = Camera.main;

        gameObject.SetActive(false);

    }

    private void OnEnable()
    {
        
    }

    //HP 비활성화 처리
    private void OnDisable()
    {
        this.targetPos = null;
    }    

    public void SetTargetPos(GameObject target)
    {
        targetPos = target;
    }

    //HP리셋 시켜주기
    public void ResetHP()
    {
		if(hpBar != null)
        	hpBar.value = 1; 
    }
    
    //현재 피 보여주기
    public void SetHp(int hp, int hpMax) 
    {
       	float hpPer = (float)hp / (float)hpMax;
        
        // Damage updates never raise the bar: at value 0.3, SetHp(80,100) gives 0.8 and returns
        // early, while SetHp(20,100) sets 0.2. Use RecoveryHP to raise it.
        if (hpBar.value < hpPer)
        {
            return;
        }

        hpBar.value = hpPer;
    }

    //현재 피 보여주기
    public void RecoveryHP(int hp, int hpMax) 
    {
        float hpPer = (float)hp / (float)hpMax;
        hpBar.value = hpPer;
    }

    public void UseThisUpdatePosition(bool _isUse)
    {
        useThisUpdate = _isUse;
    }
}
