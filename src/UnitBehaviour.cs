/*
 * Base for units driven by a queue of request orders, where each frame works on the head request.
 * A point move (type 1) drives the NavMeshAgent there and is dropped within 0.8 units, and a
 * follow (type 2) keeps the agent stopDistance short of its target. Go appends a request when
 * shift is held and otherwise replaces the whole queue. Start needs a GameObject named "player"
 * carrying Unit_Controll.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class UnitBehaviour : MonoBehaviour
{
    protected List<request> requests = new List<request>();
    protected NavMeshAgent Agent;
    protected Unit_Controll player;

    /// <summary>
    /// Offset of length stopDistance from the unit toward its target, subtracted from the target's
    /// position to get the stopping point.
    /// </summary>
    protected Vector3 nedohod;
    private Vector3 go_xy = Vector3.zero;
    public int stopDistance;
    // Start is called before the first frame update
    void Start()
    {
        Agent = GetComponent<NavMeshAgent>();
        player = GameObject.Find("player").GetComponent<Unit_Controll>();
    }

    // Update is called once per frame
    void Update()
    {
        if (requests.Count > 0)
            ProcessRequest();
    }
    /// <summary>
    /// Hook for subclasses that receive placed objects from the player controller; it does nothing
    /// here.
    /// </summary>
    public virtual void response(GameObject a,bool shift) { }
     protected void ProcessRequest()
    {
        print(requests[0].get_type_request());
        if (requests[0].get_type_request() == 2) {
            GameObject target = requests[0].get_Object();
            // A destroyed target ends the follow request.
            if (target == null)
            {
                requests.Remove(requests[0]);
                return;
            }
            // Example: a target 10 units due east with stopDistance 3 gives a destination 7 units
            // east, and no new destination is set once within 3.
            nedohod = (target.transform.position - transform.position).normalized * stopDistance;
            if ((target.transform.position - transform.position).magnitude > stopDistance)
            {
                Agent.SetDestination(target.transform.position - nedohod);
            }
        }
        else
        {
            if (requests[0].get_type_request() == 1)
            {
                Agent.SetDestination(requests[0].get_Vector());
                print(Mathf.Abs((transform.position - requests[0].get_Vector()).magnitude));
                // A point move finishes within 0.8 units; a follow request leaves the queue only when
                // its target is destroyed.
                if (Mathf.Abs((transform.position - requests[0].get_Vector()).magnitude) < 0.8)
                    requests.Remove(requests[0]);
            }

        }
    }
    public virtual void nawk_onmenu(string a) { }
    public void Go(GameObject gos,bool shift)
    {
        request a = new request();
        a.set_go(gos);
        if (shift)
            requests.Add(a);
        else
            make_one_request(a);
    }
    public void Go(Vector3 gos, bool shift)
    {
        request a = new request();
        a.set_go(gos);
        if (shift)
            requests.Add(a);
        else
            make_one_request(a);
    }
    /// <summary>
    /// Each pending build request (type 3) hands its site to the player's RemoveUnit, which drops
    /// it from the lists and destroys it. The queue itself is left for the caller to replace.
    /// </summary>
    public void dell_requests()
    {
        foreach (var item in requests)
        {
            if (item.get_type_request() == 3)
            {
                player.RemoveUnit(item.get_Object());
                }
        }
    }
    /// <summary>
    /// Cancels pending build sites first, then makes the given request the only one.
    /// </summary>
    public void make_one_request(request request)
    {

        dell_requests();

        requests = new List<request> { request };
    }
}
