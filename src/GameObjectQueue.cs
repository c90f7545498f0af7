/*
 * Keeps named first-in first-out queues of GameObjects, each held in a Cycle found by its string
 * id. Creat appends a new Cycle and returns it. Enqueue, Dequeue and the indexer use the first
 * Cycle with a matching id, so a Cycle added later under the same id cannot be reached by lookup.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameObjectQueue
{
    protected List<Cycle> cycles = new List<Cycle>();

    public List<Cycle> cycleLists
    {
        get { return cycles; }
    }

    public Cycle Creat(string id)
    {
        Cycle newCycle = new Cycle(id);
        cycles.Add(newCycle);
        return newCycle;
    }

    public void Enqueue(string id, GameObject obj)
    {
        // The id must already have been created with Creat, because FirstOrDefault yields null
        // when no Cycle matches.
        Cycle cycle = cycles.FirstOrDefault(x => x.id == id);
        cycle.Enqueue(obj);
    }

    public void Dequeue(string id)
    {
        Cycle cycle = cycles.FirstOrDefault(x => x.id == id);
        cycle.Dequeue();
    }

    public Cycle this[string id]
    {
        get { return cycles.FirstOrDefault(x => x.id == id); }
    }

    public int CyclesCount
    {
        get { return cycles.Count; }
    }

    public class Cycle
    {
        public string id;
        public GameObject obj;

        public Queue<GameObject> queue;

        public Cycle(string id)
        {
            queue = new Queue<GameObject>();
            this.id = id;
        }

        public int Count
        {
            get { return queue.Count; }
        }

        public void Enqueue(GameObject obj)
        {
            queue.Enqueue(obj);
        }

        public GameObject Dequeue()
        {
            GameObject returnObject = null;
            // An empty queue logs a message and returns null instead of letting Queue.Dequeue
            // throw.
            if (Count == 0)
            {
                Debug.Log("queue.Count==0");
                return returnObject;
            }

            returnObject = queue.Dequeue();
            return returnObject;
        }
    }
}
