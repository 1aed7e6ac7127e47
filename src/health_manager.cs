/*
 * Sets a slider to current health over maximum health; for example, 30 of 100 gives 0.3.
 */
using UnityEngine;
using UnityEngine.UI;

public class health_manager : MonoBehaviour
{
    [SerializeField]
    private Slider slider;
    void Update()
    {
        
    }



    public void UpdateHealthBar(float currentValue, float maxValue)
    {
        slider.value = currentValue / maxValue;
    }
}
