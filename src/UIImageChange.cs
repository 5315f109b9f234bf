/*
 * Swaps the sprite of the Image on the same object, either by stepping through the serialized
 * sprite array in a loop or by jumping to a given index.
 */
using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// UI图片更换
/// </summary>
[RequireComponent(typeof(Image))]
public class UIImageChange : MonoBehaviour {
    [SerializeField] private Sprite[] ImageToChange;                    // 添加图片
    private Image UIImage;                                              // 挂载UIImage
    private int it_StartNum;                                            // 更换索引
	
	protected virtual void Awake()
    {
        UIImage = this.gameObject.GetComponent<Image>();

    }

    // 下一个
    public void ChangeImage()
    {
        // With three sprites the index runs 0, 1, 2, 0, so the first call shows index 1.
        if(it_StartNum < ImageToChange.Length-1)
        {
            it_StartNum++;
        }
        else
        {
            it_StartNum = 0;
        }
        UIImage.sprite = ImageToChange[it_StartNum];
    }

    // 指定索引
    public void ChangeImage(int ImageNum)
    {
        // Indices at or past the array length are ignored, and the stepping index stays where it
        // was.
        if(ImageNum < ImageToChange.Length)
        {
            UIImage.sprite = ImageToChange[ImageNum];
        }
    }
}
