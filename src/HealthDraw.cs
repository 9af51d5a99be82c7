/*
 * Shows the shared health value as whole-number text and switches the two font materials between
 * white and red around 50.
 */
using System;
using UnityEngine;

[Serializable]
public class HealthDraw : MonoBehaviour
{
	public TextMesh healthColorWhite;
	public TextMesh healthColorRed;

	public void Update()
	{
		(this.GetComponent(typeof(TextMesh)) as TextMesh).text = HealthInit.health.ToString("F0");
		// Values between 49 and 50 pass both checks, so both colours get set.
		if (HealthInit.health > 49f)
			this.healthColorWhite.font.material.color = Color.white;
		if (HealthInit.health < 50f)
			this.healthColorRed.font.material.color = Color.red;
	}
}
