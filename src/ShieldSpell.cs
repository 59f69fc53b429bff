using UnityEngine;

/// <summary>
/// Carries no logic of its own.
/// </summary>
public class ShieldSpell : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
