using UnityEngine;

/// <summary>
/// Shifts chosen buttons horizontally by the ratio of the current aspect to the w:h aspect the
/// layout was built for.
/// </summary>
public class Resizer : MonoBehaviour {
	public float w = 4;
	public float h = 3;

	float k = 1; //Коеффициент
	public GameObject[] btn;
	Vector3[] vbtn;

	float cw; //Ширина текущяго разрешения.
	float ch; //Высота  текущего разрешения.
	float ck;

	public void ResizeGUI()
	{
		// Example: built at 4:3 (k≈1.333) and run at 16:9 (ck≈1.778), x is scaled by about 1.333,
		// so a button at x=3 moves to x=4.
		k = w / h;
		cw = Screen.width;
		ch = Screen.height;
		ck = cw / ch;

		for (int i = 0; i < btn.Length; i++)
		{
			btn[i].transform.position = new Vector3(vbtn[i].x * ck / k, vbtn[i].y,  vbtn[i].z); //Передвигаем все кнопки которые надо.
		}
	}

	public void Awake()
	{
		// Original positions are captured once, so repeated resizes always scale from the starting
		// layout and never compound.
		vbtn = new Vector3[btn.Length];

		for (int i = 0; i < btn.Length; i++)
			vbtn[i] = btn[i].transform.position; //Запоминаем позиции кнопок.
		ResizeGUI();
	}

	public void Update()
	{
		// Manual re-trigger with the U key.
		if (Input.GetKeyDown(KeyCode.U)) ResizeGUI();
	}
}
