/*
 * Each frame while health is above zero, sends a NavMeshAgent toward the Player-tagged object's
 * current position. Once health is zero or below, the agent is disabled instead.
 */
using UnityEngine;

[System.Serializable]
public class EnemyFollow : MonoBehaviour {


		public Transform player;
		NavMeshAgent nav;
		public float health = 100;

		public virtual void Start (){
				player = GameObject.FindGameObjectWithTag("Player").transform;
				nav = GetComponent(typeof(NavMeshAgent)) as NavMeshAgent;
		}

		
		// Update is called once per frame
		public virtual void Update (){
				if(health > 0)
							nav.SetDestination(player.position);
					else
							nav.enabled = false;
		}
		public virtual void Main (){
		}
}
