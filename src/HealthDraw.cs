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
		// 49 and 50 overlap only between 49 and 50, where both colours are set.
		if ((double) HealthInit.health > 49.0)
			this.healthColorWhite.font.material.color = Color.white;
		if ((double) HealthInit.health < 50.0)
			this.healthColorRed.font.material.color = Color.red;
	}
}
