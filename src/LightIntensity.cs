/*
 * At start, sets the Light on the same GameObject to InitIntensity, and does nothing when there is
 * no Light.
 */
using UnityEngine;

public class LightIntensity : MonoBehaviour 
{
    public float InitIntensity = 2;
    public float Factor = 1f;
    private Light m_light;

	void Start () 
    {
        m_light = GetComponent<Light>();
        if (m_light)
        {
            m_light.intensity = InitIntensity;
        }
	}
	
	 void Update () 
     {
        LightControl();
	}

    void LightControl()
    {
    }  
}
