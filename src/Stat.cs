/*
 * A float resource shown as a bar filled to value/maxValue. The value starts full and regenerates
 * by regenRate per second in Update. ChangeValue and SetValue clamp it to [0, maxValue].
 * ChangeValueInDeltaTime scales the amount by frame time, and for negative amounts it also
 * subtracts regenRate*deltaTime, offsetting what Update adds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stat : MonoBehaviour
{
	public float value;
	public float maxValue;
	public float regenRate;
	public Image bar;
	private void Awake()
	{
		value = maxValue;
	}
	public void ChangeValue(float amount)
	{
		value += amount;
		if (value > maxValue)
			value = maxValue;
		if (value < 0)
			value = 0;
		UpdateUI();
	}
	public void SetValue(float newValue)
	{
		value = newValue;
		if (value > maxValue)
			value = maxValue;
		if (value < 0)
			value = 0;
		UpdateUI();
	}
	public void ChangeValueInDeltaTime(float amount)
	{
		value += amount * Time.deltaTime;
		if (amount < 0)
			value -= regenRate * Time.deltaTime;
		UpdateUI();
	}
	public void IncreaseMaxValue(float newValue)
	{
		maxValue += newValue;
		value = maxValue;
		UpdateUI();
	}

	void Update()
	{
		if (value < maxValue) //Если названчение меньше максимального
		{
			// Regeneration can carry value past maxValue for one frame; the else branch below sets
			// it back to maxValue on the next Update.
			value += regenRate * Time.deltaTime;
			UpdateUI();
		}
		else
		{ //Если выходит за рамки, то делается таким КАК НАДО!
			value = maxValue;
		}
	}
	public bool CheckValue(float amount)
	{
		if (value >= amount)
			return true;
		else
			return false;
	}
	void UpdateUI()
	{
		bar.fillAmount = value / maxValue;
	}
}
