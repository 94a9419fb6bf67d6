/*
 * Builds each dialog from a prefab named after its DialogType, parents it under this object and
 * keeps it hidden in a type-keyed map. Show and hide later go through that map. They look up a
 * component whose type name equals the enum name and call it as a BaseDialog. The component stores
 * itself as the static instance on Awake, so other code can reach it through Instance only after
 * that.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ElbeLor.Pandora.Core.UI
{
	public class DialogManager : MonoBehaviour
	{	
		public Dictionary<DialogType, GameObject> dialogInstances = new Dictionary<DialogType, GameObject>();

		private string[] gameDialogs = {"GameWinDlg", "GameSettingDlg"};
		
		public string[] GameDialogs
		{
			get { return gameDialogs; }
		}
		
		private static DialogManager instance;
		public static DialogManager Instance
		{
			get { return instance; }
		}

		public void Awake()
		{
			Debug.Log( "Dialog manager awake" );
			instance = this;
		}

		public void CreateDialog( DialogType type )
		{
			Debug.Log( "create dialog " + System.Enum.GetName(typeof(DialogType), type) );
			// The prefab path is the enum name, so each DialogType value needs a prefab of exactly
			// that name under Prefabs/Dialog.
			GameObject obj = Instantiate(Resources.Load<GameObject>("Prefabs/Dialog/" + System.Enum.GetName(typeof(DialogType), type)));
			obj.name = obj.name.Replace("(Clone)", string.Empty);
			obj.transform.SetParent(transform, false);
			obj.transform.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			obj.transform.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
			// Add throws if the type is already in the map, so each type can be created only once.
			dialogInstances.Add(type, obj);
			obj.SetActive(false);
		}

        public void ShowDialog( DialogType type, bool ifPlayDefaultAudio = true )
		{
			Debug.Log( "show dialog " + type.ToString() );
            ((dialogInstances[type].GetComponent(System.Enum.GetName(typeof(DialogType), type))) as BaseDialog).Show();
            if (ifPlayDefaultAudio)
            {
                AudioManager.Instance.PlayAudioEffect("open", false);
            }
		}

		public void HideDialog( DialogType type )
		{
			((dialogInstances[type].GetComponent(System.Enum.GetName(typeof(DialogType), type))) as BaseDialog).Hide();
		}

		public void CloseAllDialogs()
		{

			// Every enum value is looked up, so each DialogType must have been created first or
			// the indexer throws.
			foreach (DialogType type in System.Enum.GetValues(typeof(DialogType)))
			{
				if( dialogInstances[type].activeSelf )
				{
					Debug.Log( "hide dialog " + name );
					// SendMessage calls any method named Hide on the dialog's components by name.
					dialogInstances[type].SendMessage( "Hide" );
				}
			}
		}

		public bool IsDialogShowing()
		{
			foreach (DialogType type in System.Enum.GetValues(typeof(DialogType)))
			{
				if (dialogInstances[type].activeSelf)
				{
					return true;
				}
			}
			return false;
		}
    }

}
