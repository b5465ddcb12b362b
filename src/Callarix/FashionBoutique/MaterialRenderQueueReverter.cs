/*
 * Saves each material's render queue the first time it is recorded and later writes the saved
 * values back. AddMaterialQueue must run before an effect changes a queue.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Callarix.FashionBoutique {
	public class MaterialRenderQueueReverter : MonoBehaviour {
		public struct MaterialQueuePair {
			public Material material;
			public int queue;
		}
		private static MaterialRenderQueueReverter _instance;
		public static MaterialRenderQueueReverter Instance {
			get {
				// The lookup searches the scene only while no instance is cached, so it returns
				// null and searches again while none exists.
				if (_instance == null) {
					_instance = FindObjectOfType<MaterialRenderQueueReverter>();
				}
				return _instance;
			}
		}

		private List<MaterialQueuePair> _previousMaterialQueues = new List<MaterialQueuePair>();

		public void AddMaterialQueue(Material mat) {
			for (int i = 0; i < _previousMaterialQueues.Count; i++) {
				// Repeated calls are ignored, so the first value is kept: 2000 is recorded, an
				// effect sets 3000, a second call is ignored, and Revert restores 2000.
				if (_previousMaterialQueues[i].material == mat) {
					return;
				}
			}

			MaterialQueuePair mqp = new MaterialQueuePair();
			mqp.material = mat;
			mqp.queue = mat.renderQueue;
			_previousMaterialQueues.Add(mqp);
		}

		public void Revert() {
			for (int i = 0; i < _previousMaterialQueues.Count; i++) {
				MaterialQueuePair mqp = _previousMaterialQueues[i];
				// Records are never removed, so Revert can be repeated.
				mqp.material.renderQueue = mqp.queue;
			}
		}
	}
}
