/*
 * Every 60 seconds after Start, logs this component and forces a garbage collection.
 */
using UnityEngine;

public class GarbageCollector : MonoBehaviour
{
    void Start()
    {
        InvokeRepeating("Collect", 60, 60);
    }

	void Update ()
    {
	
	}

    void Collect()
    {
        print(this);
        System.GC.Collect();
    }
}
