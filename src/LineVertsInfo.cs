/*
 * Holds a list of 2D vertices that other code can read or replace; Start and Update do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineVertsInfo : MonoBehaviour
{
	private List<Vector2> m_LineVerts = new List<Vector2>();

	public List<Vector2> LineVerts
	{
		get
		{
			return m_LineVerts;
		}
		set
		{
			m_LineVerts = value;
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
