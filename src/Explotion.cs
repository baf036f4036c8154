using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Jalsaro;
using System.Collections;

public class Explotion : MonoBehaviour {

	public static int NumberOfExplotion {
		get;
		private set;
	}

	float speed = 3f;
	float accelaration = -3f;

	private const float maxRange = 1.05f;
	private const int MaxNumberOfParticles = 100;

	private float radius;
	[HideInInspector]
	public float lineWidth;

	CoroutineTracker removeTracker;

	LineRenderer lineRenderer;
	
	public GameObject lastParticleEffect;

	void Awake() {
		this.removeTracker = new CoroutineTracker(this);
		transform.localScale = Vector3.zero;
		lineRenderer = GetComponent<LineRenderer>();
		lineRenderer.positionCount = 30;
		lineRenderer.loop = true;
		var rot = Quaternion.Euler(0, 0, 360f / lineRenderer.positionCount);
		var rad = Vector3.up;
		for (int i = 0; i < lineRenderer.positionCount; i++) {
			lineRenderer.SetPosition(i, rad);
			rad = rot * rad;
		}
		#if !UNITY_IOS
		if (DataManager.Data.soundOn) {
			var go = Instantiate(soundEffectPrefab);
			go.transform.position = transform.position;
		}
		#endif
	}

	public GameObject soundEffectPrefab;

	void Start() {
		if (ShapeManager.NumberOfPoints == 0) {
			lastParticleEffect.gameObject.SetActive(true);
			removeTracker.Start(LastExplotionRemove());
		}
	}

	IEnumerator LastExplotionRemove() {
		yield return new WaitForSeconds(0.5f);
		Destroy(gameObject);
	}

	void FixedUpdate () {
		// do not update after remove has been called.
		if (!removeTracker.CalledBefore) {
			// check if there is a contact happening
			var hasContact = CheckContact();
			var reachedMaxSize = (radius + lineWidth) > maxRange;
			if (!hasContact && reachedMaxSize) {
				removeTracker.Start(Remove());
			} else { // if not reach the max range
				radius += speed * Time.fixedDeltaTime;
				speed += accelaration * Time.fixedDeltaTime;
				transform.localScale = Vector3.one * radius;
			}
		}
	}

	bool CheckContact() {
		var closestLine = ShapeManager.GetClosestLine(transform.position, isUserInput:false);
		if (closestLine != null ) {
			// find the distance closest line
			var distance = (((Vector2)transform.position) - closestLine.pos).magnitude;
			if ((radius + lineWidth) >= distance) {
				removeTracker.Start(RemoveWithContact(closestLine));
				return true;
			}
		}
		return false;
	}

	public static void Shuffle<T>(List<T> list)
	{  
	    int n = list.Count;  
	    while (n > 1) {  
	        n--;  
	        int k = Random.Range(0, n + 1);  
	        T value = list[k];  
	        list[k] = list[n];  
	        list[n] = value;  
	    }  
	}

	// This is removal procedure that comes when 
	// explotion has stopped because it touches a line
	IEnumerator RemoveWithContact(LinePoint point) {
		// First destroy line renderer so that the LineRenderer does not update the line.
		Destroy(lineRenderer);
		// Kindle the fire on the point and get the line ends
		var pointPair = point.StartFire();
		// Get all the neighbors
		var neighbors = new List<Point>();
		foreach (var line in pointPair.p1.lines) {
			var neighbor = line.Other(pointPair.p1);
			neighbors.Add(neighbor);
		}
		foreach (var line in pointPair.p2.lines) {
			var neighbor = line.Other(pointPair.p2);
			neighbors.Add(neighbor);
		}
		// Randomize neighbors so that it looks random
		Shuffle(neighbors);

		int numberOfParticles = Mathf.CeilToInt((radius) / maxRange * MaxNumberOfParticles);
		numberOfParticles = Mathf.Max(5, numberOfParticles);

		var rot = Quaternion.Euler(0, 0, 360f / numberOfParticles);
		var rad = Vector2.up * radius;
		var center = (Vector2)this.transform.position;
		float time = 0.5f;
		var pc = ParticleController.Instance;

		var particleIdx = new List<int>();
		for (int i = 0; i < numberOfParticles; i++) {
			var pos = center + rad;
			rad = rot * rad;
			var offset = (point.pos - neighbors[i % neighbors.Count].Pos).normalized * 0.2f;
			var target = point.pos + offset;
			var dir = (center - target).normalized;
			var diff = (pos - target);
			var proj = Vector2.Dot(diff, dir);
			var middle = target + dir * (proj/2f);
			var dist = proj / (2f * radius);
			dist += Random.Range(0f,0.3f) * dist;
			var mytime = dist * time;
			var particleId = pc.EmitParticle(pos:pos, lifeTime:mytime, 
				target:target,
				distortionPos:middle,
				size:lineWidth);
			particleIdx.Add(particleId);
		}


		while (time > 0f)
		{
			for (int i = 0; i < numberOfParticles; i++) {
				var offset = (point.pos - neighbors[i % neighbors.Count].Pos).normalized * 0.2f;

				var target = point.pos + offset;
				ParticleController.Instance.UpdateParticleTarget(particleIdx[i], target);
			}
			time -= Time.deltaTime;
			yield return null;
		}
		Destroy(gameObject);
	}

	// This is removal when it reaches max distance
	IEnumerator Remove() {
		var targetPos = (Vector2)transform.position;
		var center = (Vector2)transform.position;

		Destroy(lineRenderer);
		float time = 1f;

		int numberOfParticles = Mathf.CeilToInt((radius) / maxRange * MaxNumberOfParticles);
		numberOfParticles = Mathf.Max(5, numberOfParticles);

		var rot = Quaternion.Euler(0, 0, 360f / numberOfParticles);
		var rad = Vector2.up * radius;
		var pc = ParticleController.Instance;
		for (int i = 0; i < numberOfParticles; i++) {
			var pos = center + rad;
			rad = rot * rad;
			var pTime = Random.Range(0.3f, time);
			var diff = targetPos - center;
			var target = (Vector2)transform.position + diff * Random.value;
			pc.EmitParticle(pos, lifeTime:pTime, target:targetPos, distortionPos:target, size:lineWidth);
		}
		yield return new WaitForSeconds(0.5f);
		Destroy(gameObject);
	}

	private void OnEnable() {
		NumberOfExplotion++;
	}

	private void OnDisable() {
		NumberOfExplotion--;
	}

	void OnDrawGizmos() {
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, radius);
	}
}
