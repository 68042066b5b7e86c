/*
 * Three components that, on start or enable, put a LineRenderer, a TrailRenderer or the particle
 * system's renderer on the "Scene" sorting layer. The particle version also runs in edit mode and
 * takes its order from layerOrder.
 */
using UnityEngine;

//
// Scripts For Sorting
//

///   Rendering Line
public class ChangeLineRendererSortingLayer : MonoBehaviour {

	void Start () 
	{
	    GetComponent<LineRenderer>().sortingLayerName = "Scene";
	    GetComponent<LineRenderer>().sortingLayerID = 9;
	}
}

///   Trail By Particle 2d
public class ChangeTrailSortingLayer : MonoBehaviour {

	void Start () 
	{
	    GetComponent<TrailRenderer>().sortingLayerName = "Scene";
	    GetComponent<TrailRenderer>().sortingLayerID = 2;
	}
}

///   ParticleSystem
[ExecuteInEditMode]
public class ParticleSystemRenderLayer : MonoBehaviour {

	public int layerOrder = 0;

	void OnEnable() {
	    particleSystem.renderer.sortingLayerName = "Scene";
	    particleSystem.renderer.sortingOrder = layerOrder;
	}
	
}
