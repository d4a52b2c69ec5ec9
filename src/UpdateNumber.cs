/*
 * Drives a UI gauge: child Text components show CurrentFill, and the child "RI_Slider" is scaled
 * vertically toward CurrentFill / MaxFill. Fill values are set from outside through setCurrentFill
 * and setMaxFill or the public fields. Update sets doUpdate and refreshes the text when the fill
 * values differ from lastMaxFill or lastCurrentFill. While doUpdate is set it eases the bar toward
 * the target. Below 30% fill the bar pulses brighter and wider.
 */
using UnityEngine;

public class UpdateNumber : MonoBehaviour {

	[Header("Color")]
	public Color SliderColor;
	
	[Header("Effect")]
	public bool highlight;
	
	
	public int MaxFill = 100;
	public int CurrentFill = 25;

	public float ReactionSpeed = 0.5f;
	public float Ease = 0.5f;
	
	private float indicatorHeight;
	private float currentIndicatorHeight;
	
	
	private bool doUpdate = true;
	
	private RectTransform m_slider;
	private UnityEngine.UI.Image m_sliderImg;
	private UnityEngine.UI.Text[] m_text;
	
	
	// Use this for initialization
	void Start () {
		m_text = GetComponentsInChildren<UnityEngine.UI.Text>();
        // Texts show 0 until Update sees changed fill values.
        setNumber(0);	
		
		Transform indicatorObject = transform.FindChild("RI_Slider");
		m_slider = indicatorObject.gameObject.GetComponent<RectTransform>();
		// Start sets a height of 0.5, and the first Update replaces it with
		// currentIndicatorHeight.
		m_slider.localScale = new Vector3(1,0.5f,1);
		m_sliderImg = indicatorObject.gameObject.GetComponent<UnityEngine.UI.Image>();
		m_sliderImg.color = SliderColor;
	}
	
	void setNumber(int number){
		foreach(UnityEngine.UI.Text text in m_text){
			text.text = number.ToString();
		}	
	}
	
	public void setCurrentFill(int fill){
		CurrentFill = fill;		
	}
	
	public void setMaxFill(int fill){
		MaxFill = fill;	
	}
	
	int lastMaxFill = 0;
    int lastCurrentFill = 0;
    /// <summary>
    /// flippingValue oscillates between 0 and 1 for the low-fill pulse; flippingDirection is its
    /// sign.
    /// </summary>
    float flippingDirection=1f;
    float flippingValue;
	// Update is called once per frame
	void Update () {
        if (lastMaxFill != MaxFill) {
            doUpdate = true;
            setNumber(CurrentFill);
        }
        else if (lastCurrentFill != CurrentFill) {
            doUpdate = true;
            setNumber(CurrentFill);
        }

        if (doUpdate == false)
            return;

        // A zero or negative fill or max gives an empty bar and avoids dividing by zero; otherwise
        // 25 of 100 gives 0.25.
        if (CurrentFill <= 0 || MaxFill <= 0)
            indicatorHeight = 0;
        else
            indicatorHeight = (float)CurrentFill / (float)MaxFill;

        if (currentIndicatorHeight > indicatorHeight) {
            // Falls by a constant ReactionSpeed rate plus Ease times the gap; from 1 toward 0.25
            // with dt 0.02: 1 - 0.01 - 0.0075 = 0.9825.
            currentIndicatorHeight = currentIndicatorHeight - ReactionSpeed * Time.deltaTime - (currentIndicatorHeight - indicatorHeight) * Time.deltaTime * Ease;
            // A step that passes the target is clamped onto it.
            if (currentIndicatorHeight < indicatorHeight) {
                currentIndicatorHeight = indicatorHeight;
                doUpdate = false;
            }
        }
        else if (currentIndicatorHeight < indicatorHeight) {
            // The gap term is negative here, so subtracting it adds: from 0 toward 0.25 with dt
            // 0.02, 0 + 0.01 + 0.0025 = 0.0125.
            currentIndicatorHeight = currentIndicatorHeight + ReactionSpeed * Time.deltaTime - (currentIndicatorHeight - indicatorHeight) * Time.deltaTime * Ease;
            if (currentIndicatorHeight > indicatorHeight) {
                currentIndicatorHeight = indicatorHeight;
                doUpdate = true;
            }   
        }

        float width = 0.8f;
        // Pulse speed grows as fill drops: at 0.1 the rate is 4 per second, so one sweep from 0 to
        // 1 takes 0.25 s.
        if (indicatorHeight < 0.3) {
            flippingValue += flippingDirection * Time.deltaTime * (0.3f - indicatorHeight)*20f;
            if (flippingValue < 0) {
                flippingValue = 0;
                flippingDirection *= -1f;
            } else if(flippingValue > 1){
            	flippingValue = 1;
                flippingDirection *= -1f;
            }
            // Adding scaled white brightens the color toward white at the pulse peak.
            m_sliderImg.color = SliderColor + Color.white * (flippingValue);
            // Width swings between 0.8 and 0.95 with the pulse.
            width += 0.15f * flippingValue;
        } else {
            m_sliderImg.color = SliderColor;
        }
        
        // The fill fraction becomes the Y scale, so the bar's height tracks the eased value.
        m_slider.localScale = new Vector3(width, currentIndicatorHeight, 1);
	}
}
