// Stand-in for the RAIN AI package: the types the scripts' action uses. The package's behaviour
// tree makes the action (its constructor sets actionName), then calls Start, Execute, Stop.
using UnityEngine;

namespace RAIN.Core
{
	public class AI
	{
		public GameObject Body;
	}
}

namespace RAIN.Action
{
	public class RAINActionAttribute : System.Attribute { }

	public abstract class RAINAction
	{
		public enum ActionResult { RUNNING, SUCCESS, FAILURE }
		public string actionName;
		public virtual void Start (RAIN.Core.AI ai) { }
		public abstract ActionResult Execute (RAIN.Core.AI ai);
		public virtual void Stop (RAIN.Core.AI ai) { }
	}
}
