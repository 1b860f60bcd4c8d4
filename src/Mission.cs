using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Mission  {

	public List<Stage> stages;

	/// <summary>
	/// Builds a mission from its key-value map. A null map leaves an empty stage list.
	/// </summary>
	public Mission(ELMap mission) {
		stages = new List<Stage>();
		if(mission == null) {
			Debug.Log("Mission :: constructor : mission map is null");
			return;
		}

		if(mission.ContainsProperty("stages")) {
			IList ListObj = mission.GetProperty("stages") as IList;
			foreach (ELMap stagemap in ListObj) {
				stages.Add(new Stage(stagemap));
			}
		}
	}

}
