/*
 * Works as a hold-to-confirm gate for a parent menu. While its object is active, holding exactly
 * two touches fills the slider, and reaching the top fires m_OnClick and then closes the gate.
 * StartParent shows the object and disables the listed buttons, and StopParent resets the slider,
 * hides the object and enables them again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ParentControl : MonoBehaviour {
	//存数和进度条的连接
	[SerializeField]
	public Slider ValueProgress;
	//存储需要关掉的UI组件
	[SerializeField]
	public Button[] OtherButton;
	//进度条的进度加速
	[RangeAttribute(0.1f , 2.0f)]
	[SerializeField]
	public float ft_ValueAddSpeed = 0.5f;
	//匯植的執行函數
	[SerializeField] 
	private UnityEvent m_OnClick = new UnityEvent(); 

	// Use this for initialization
	protected void Start () {
	
	}

	// Update is called once per frame
	protected void Update () {
		ParentInput ();
	}
	//进度条读取输入进度
	protected void ParentInput() {
		if(gameObject.activeSelf) {
			//进度条携带的值增加
			if (Input.touchCount.Equals (2)) {
				ValueProgress.value += Time.deltaTime * ft_ValueAddSpeed;
			} else {
				// Any touch count other than two resets progress at once, so the two-finger hold
				// must be unbroken.
				ValueProgress.value = 0;
			}
			//进度条携带的值到达顶端
			if (ValueProgress.value > 0.99f) {
				// With the default speed 0.5, a slider running from 0 to 1 passes 0.99 after about
				// two seconds of holding.
				m_OnClick.Invoke ();
				StopParent ();
			}
		}
	}
	//启动
	public void StartParent() {
		gameObject.SetActive (true);
		for (int i = 0; i < OtherButton.Length; i++) {
			OtherButton [i].enabled = false;
		}
	}
	//关闭
	public void StopParent() {
		ValueProgress.value = 0;
		gameObject.SetActive (false);
		for (int i = 0; i < OtherButton.Length; i++) {
			OtherButton [i].enabled = true;
		}
	}
}
