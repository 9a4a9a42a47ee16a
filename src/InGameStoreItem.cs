/*
 * Holds a single store type, set once at construction.
 */
using UnityEngine;

public class InGameStoreItem {

	public InGameStoreController.StoreType type;

	public InGameStoreItem(InGameStoreController.StoreType _type) {
		type = _type;
	}

}
