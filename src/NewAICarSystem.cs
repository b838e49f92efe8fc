using UnityEngine;
using UnityEngine.AI;

public class NewAICarSystem : MonoBehaviour {
    public Transform Waypoints;
    public bool isGameStarted;

    NavMeshAgent Agent;
    int targetIndex;

    void Start() {
        Agent = GetComponent<NavMeshAgent>();
    }
    // Update is called once per frame
    void Update() {
            // Waypoints are the children in order. The next target is set once the agent is within
            // 5 units.
            if (targetIndex < Waypoints.childCount && Agent.remainingDistance < 5f) {
                Agent.SetDestination(Waypoints.GetChild(targetIndex).position);
                targetIndex++;
                print(targetIndex);
            }
    }
}
