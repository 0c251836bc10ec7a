/*
 * In Awake, indexes the serialized Map array by Name so views can look up parts by name. A
 * duplicate or null Name makes Add throw, and overrides of Awake must call the base to build the
 * map.
 */
using UnityEngine;
using System.Collections.Generic;

	public class ViewBase:MonoBehaviour
	{
		public ViewObj[] Map;
		public Dictionary<string,ViewObj> HashMap;
	
		public ViewBase ()
		{
		}
		
		public virtual void Awake(){
			initHashMap();
		}
		
		private void initHashMap(){
			HashMap = new Dictionary<string,ViewObj>();
			for(int i = 0;i < Map.Length;i++){
				HashMap.Add(Map[i].Name,Map[i]);	
			}
		}
		
	}
	
	[System.SerializableAttribute]
	public class ViewObj
	{
		public string Name;
		public GameObject GameObj;
		public MVCEventTrigger EventTrigger;
	
		public ViewObj ()
		{
		}
			
	}
