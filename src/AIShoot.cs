/*
 * RAIN behaviour action that sends "Attack" to the AI body when the action starts.
 */
using System;
using UnityEngine;

[System.Serializable]
[RAIN.Action.RAINActionAttribute()]
public class AIShoot : RAIN.Action.RAINAction
{
	public AIShoot ()
	{
		actionName = "AIShoot";
	}
	
	public override void Start (RAIN.Core.AI ai)
	{
		
		ai.Body.SendMessage("Attack");//for enemy attack
		base.Start (ai);
	}
	public override RAIN.Action.RAINAction.ActionResult Execute (RAIN.Core.AI ai)
	{
		// Always succeeds at once, so Attack is sent once per start.
		return ActionResult.SUCCESS;
	}
	public override void Stop (RAIN.Core.AI ai)
	{
		base.Stop (ai);
	}
}
