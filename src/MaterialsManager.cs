using UnityEngine;
using Song.Unity;
using System.Collections.Generic;

/// <summary>
/// Holds two inspector-assigned material lists for other code.
/// </summary>
public class MaterialsManager : SingletonScript<MaterialsManager> {
	public List<Material> materials_1;
	public List<Material> materials_2;
}
