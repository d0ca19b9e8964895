/*
 * Ratio giving SetSize a 960x600 base size; its label hook does nothing.
 */
using UnityEngine;

public class Ratio_1610:BaseRatio,IRatio
{

	public new Vector2 Ratio { get { return new Vector2 (960,600); } }

	public override void ChangeOperationSprite()
	{
	}

}
