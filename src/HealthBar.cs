/*
 * Drives a health slider: Start sets its maximum to 80 plus the saved "HP" bonus (0 if unset), and
 * LateUpdate copies TargetHealth.Health into the bar and its text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
  

    private Slider  s;
    public CombatUnit TargetHealth;

    public Text HealthText;
    void Start()
    {
        s = GetComponent<Slider>();
        s.maxValue = 80 + PlayerPrefs.GetInt("HP");
        s.value = s.maxValue;
        HealthText.text = s.maxValue.ToString();
    }

    // LateUpdate is called once per frame
    void LateUpdate()
    {
        s.value = TargetHealth.Health;
        HealthText.text = s.value.ToString();
    }
}
