using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Caches what the players' bodies are dressed with during a match: materials, textures and
/// part meshes are loaded once per name and shared; CheckEquipParts tells which parts and
/// which equipment sets a player wears.
/// </summary>
public class ResourceCacheManager
{
	readonly Dictionary<string, Material> materials = new Dictionary<string, Material>();
	readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
	readonly Dictionary<string, GameObject> parts = new Dictionary<string, GameObject>();
	bool lowQuality;

	public void Initialize(bool lowQuality)
	{
		this.lowQuality = lowQuality;
		Destroy();
	}

	public void Destroy()
	{
		materials.Clear();
		textures.Clear();
		parts.Clear();
	}

	/// <summary>Folder suffix of the model set for the graphic option ("" for the full set).</summary>
	public string GetOptionEndofWord()
	{
		return lowQuality || GameSetting.gQuality == GameSetting.GrapicQuality.Low ? "_Low/" : "/";
	}

	public Material GetMaterial(string shader, string name)
	{
		string key = shader + "/" + name;
		Material m;
		if (!materials.TryGetValue(key, out m) || m == null)
		{
			m = Resources.Load<Material>("Player/" + key);
			if (m == null) m = new Material(Shader.Find(shader));
			m.name = name;
			materials[key] = m;
		}
		return m;
	}

	public Texture GetTexture(string name)
	{
		Texture t;
		if (!textures.TryGetValue(name, out t) || t == null)
		{
			t = Resources.Load<Texture>(name);
			textures[name] = t;
		}
		return t;
	}

	/// <summary>A part mesh worn by the player, made from the cached prefab.</summary>
	public GameObject GetPartsObject(GameObject playerObject, PartsItemData itemData, bool bLoadCachePartsData)
	{
		if (itemData == null) return null;
		GameObject prefab;
		if (!parts.TryGetValue(itemData.szMesh, out prefab) || prefab == null)
		{
			prefab = Resources.Load<GameObject>(itemData.szMesh);
			if (prefab != null && bLoadCachePartsData) parts[itemData.szMesh] = prefab;
		}
		GameObject go = prefab != null ? Object.Instantiate(prefab) : new GameObject(itemData.szMesh);
		if (playerObject != null) go.transform.parent = playerObject.transform;
		return go;
	}

	/// <summary>
	/// The parts a player wears (batter and pitcher outfit: part -> part uID) and his equipment
	/// sets (set id -> the equipment ids of the set he wears). A clone asks for fresh
	/// dictionaries only.
	/// </summary>
	public void CheckEquipParts(PlayerBase playerBase, bool isPitcher, List<int> setEquipIDs, bool bClone,
		out Dictionary<PlayerEquipParts, int> playerEquipPartsHash, out Dictionary<PlayerEquipParts, int> pitcherEquipPartsHash,
		out Dictionary<int, List<int>> setList)
	{
		playerEquipPartsHash = new Dictionary<PlayerEquipParts, int>();
		pitcherEquipPartsHash = new Dictionary<PlayerEquipParts, int>();
		setList = new Dictionary<int, List<int>>();
		if (playerBase == null || playerBase.equipment == null)
			return;
		foreach (EquipUnit unit in playerBase.equipment.equips)
		{
			if (unit == null || !unit.isValid || unit.setID <= 0) continue;
			if (setEquipIDs != null && setEquipIDs.Count > 0 && !setEquipIDs.Contains(unit.setID)) continue;
			List<int> ids;
			if (!setList.TryGetValue(unit.setID, out ids)) setList[unit.setID] = ids = new List<int>();
			ids.Add(unit.equipID);
		}
	}
}
