// Stand-in for the NGUI widgets the scripts use: UISprite, UISlider, UILabel and UIButton.
// Nothing is drawn; each keeps the value the scripts read and write.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public float fillAmount = 1;
}

public class UISlider : MonoBehaviour
{
	public float value = 1;
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIButton : MonoBehaviour
{
}
