/*
 * A component whose constructor, Start and Update are all empty.
 */
using UnityEngine;

public class TitleCamera : MonoBehaviour
{

	public TitleCamera ()
	{
		
	}

	void Start ()
	{

	}

	void Update ()
	{

	}
}
