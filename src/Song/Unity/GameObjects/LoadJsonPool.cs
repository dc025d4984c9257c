/*
 * Base for components that supply a list of PreAlloc entries, each giving a size, a name and a
 * resource path.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Song.Unity.GameObjects
{
	abstract public class  LoadJsonPool : MonoBehaviour
	{
		abstract public List<PreAlloc> GetJsonData();		
	}
}
