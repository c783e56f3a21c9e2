/*
 * Builder unit whose Update passes moves and follows to the base class and handles build requests
 * (type 3) itself. A menu command "bild_N" instantiates prefab N from main and hands it to the
 * player controller as a placement ghost. Each placed site comes back through response as a build
 * request, appended with shift and otherwise replacing the queue.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class iqbilder : UnitBehaviour
{
    [SerializeField]
    private List<GameObject> main;

    int action;
    GameObject bild_on;
    wait_tobild wait;
    int bild = -1;

    // Update is called once per frame
    void Update()
    {
        if (requests.Count > 0) {
            print(requests.Count);
            switch (requests[0].get_type_request())
            {
                case 1:
                ProcessRequest();
                    break;
                case 3:
                    bildingto();
                    break;
                case 2:
                    ProcessRequest();
                    break;
                default: break;
            }
        }
    }
    private void bilding(int bilds) {

        player.biders(Instantiate(main[bilds]), this, new Color(0.1f,1f,0.2f,0.01f));
    }
    public override void response(GameObject gos,bool shift)
    {
        request a = new request();
        a.set_build(gos);
        if(shift)
            requests.Add(a);
        else
            make_one_request(a);
    }

    void bildingto()
    {
        bild_on = requests[0].get_Object();
        // Walks to a point localScale.x short of the site's centre, for example 2 units away for a
        // site of scale 2.
        nedohod = (bild_on.transform.position - transform.position).normalized*bild_on.transform.localScale.x;
        if ((bild_on.transform.position - transform.position).magnitude > bild_on.transform.localScale.x+0.1f)
        {
            Agent.SetDestination(bild_on.transform.position-nedohod);
        }
        // Building starts within localScale.x + 0.2, a wider band than the 0.1 used for moving, so
        // it can begin while the agent is still closing in. Once wait_tobild reports done, the
        // site gets its NavMeshObstacle, becomes an owned unit and loses its construction-only
        // components.
        if ((bild_on.transform.position - transform.position).magnitude <= bild_on.transform.localScale.x + 0.2f)
        {
            bild_on.GetComponent<MeshRenderer>().material.color = Color.white;
            wait=bild_on.GetComponent<wait_tobild>();
            wait.suter = true;
            if (wait.isdone())
            {
                bild_on.GetComponent<NavMeshObstacle>().enabled = true;
                player.OwnedUnits.Add(bild_on);
                wait = null;
                bild_on.GetComponent<destroi>().destroit();
                requests.Remove(requests[0]);
            }
        }
    }
    public override void nawk_onmenu(string word)
    {
        // Expects "bild_<index>"; a non-numeric index makes int.Parse throw.
        string[] a = word.Split('_');
        if (a[0] == "bild")
        {
            bilding(int.Parse(a[1]));
        }

    }
}
