/*
 * Flashes a GameObject's renderers brighter when hit. Play saves each child renderer's shared
 * material, then a coroutine ramps the _Brightness shader value from 1 to 2 over 0.3 seconds on
 * each renderer's own material. When the ramp ends, Pop puts the saved materials back and resets
 * their brightness. Active flashes are held in a dictionary keyed by the object's hash code.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class HurtManager : MonoBehaviour
{
	
	private struct StackData {

		public int key;
		public IEnumerator routine;
		public Renderer[] renderers;
		public Material[] materials;
		
	}
	
	private IDictionary<int, StackData> stack =new Dictionary<int, StackData>();
	
	float brightDefault = 1f;
	
	float totalHurtTime = 0.3f;
	
	public static HurtManager Instance {get;
		private set;
	}
	
	void Awake ()
	{
		Instance = this;
	}
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void  Stop ()
	{
		StopAllCoroutines();
		
		// Resets brightness on each renderer's current material but leaves that material in place,
		// unlike Pop.
		foreach(var item in stack.Values){
			foreach(Renderer material in item.renderers){
				if (material == null)
					continue;
				if (material.material != null)
					material.material.SetFloat("_Brightness", brightDefault);
			}
		}
		
		stack.Clear();
	}
	
	
	public void Play(GameObject go)
	{
		var key = go.GetHashCode();
		
		// Replaying an object that is already flashing first stops and restores it, so Add below
		// never meets a duplicate key.
		if (stack.ContainsKey(key)){
			
			Pop(key, true);
		}
		
		
		var data  = new StackData();
		data.key = key;
		
		data.renderers = go.GetComponentsInChildren<Renderer>();
		// Saved by index so that materials[i] pairs with renderers[i] when Pop restores them.
		data.materials = data.renderers
			.Select(x=>x.sharedMaterial)
			.ToArray();
		data.routine   = GetHurtCoroutine(data);
		
		
		stack.Add(key, data);
		
		
		StartCoroutine(data.routine);
	}
	
	private void Pop(int key, bool isStopCoroutine = false)
	{
		var data = stack[key];
		
		if (isStopCoroutine)
		{
			StopCoroutine(data.routine);
		}
		
		for (int i = 0; i < data.renderers.Length; i++)
		{
			if (data.renderers[i] == null)
				continue;
			
			data.renderers[i].GetComponent<Renderer>().material = data.materials[i];
			
			if(data.materials[i] != null)
				data.materials[i].SetFloat("_Brightness", brightDefault);
		}
		
		stack.Remove(key);
	}
	
	private IEnumerator GetHurtCoroutine(StackData data)
	{
		var currentHurtTime = 0f;
		
		while (currentHurtTime < totalHurtTime){
			
			// Example: at 0.15 of 0.3 seconds, brightness is 1.5.
			var bright = Mathf.Lerp(1f, 2f, currentHurtTime/totalHurtTime);
			
			foreach(Renderer material in data.renderers){
				if (material == null)
					continue;
				if (material.material != null)
					material.material.SetFloat("_Brightness", bright);
			}
			
			currentHurtTime += Time.deltaTime;
			
			yield return null;
		}
		
		// The coroutine is not stopped here because it is the one finishing.
		Pop(data.key);
	}
	
	void OnDestroy ()
	{
		Instance = null;
	}
}
