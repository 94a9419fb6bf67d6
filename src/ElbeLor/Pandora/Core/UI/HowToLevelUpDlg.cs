/*
 * A BaseDialog subclass whose Start only calls the base Start.
 */
using UnityEngine;
using DG.Tweening;
using ElbeLor.Pandora.Core.UI;

namespace ElbeLor.Pandora.Core.UI {
public class HowToLevelUpDlg : BaseDialog {
	// Use this for initialization
	protected override void Start () {
		base.Start ();
	}
}
}
