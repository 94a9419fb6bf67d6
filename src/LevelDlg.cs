using UnityEngine;

	/// <summary>
	/// Empty MonoBehaviour: both callbacks have no effect.
	/// </summary>
	public class LevelDlg : MonoBehaviour {

	
		// Use this for initialization
		void Start () {
		
		}
	
		// Update is called once per frame
		void Update () {
		
		}
	}
