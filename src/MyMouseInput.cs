/*
 * Extends the standard input module so that pointer movement, besides normal UI handling, rotates
 * the car. Awake caches the SelectCar component, and each processed move passes the horizontal
 * pointer delta to RotateCar unless the pointer is over a UI object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class MyMouseInput : StandaloneInputModule
{
    #region ==========欄位==========

    SelectCar ScriptSelectCar; //比較選車畫面時的腳本
    #endregion 
    //===========================================================0

    #region ==========方法==========

    #region ==========Unity使用的物件==========

    /// <summary>
    /// 唤醒時將物會用到得腳本抓進來
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // GetComponent searches only this GameObject; without SelectCar here the reference stays
        // null.
        ScriptSelectCar = gameObject.GetComponent<SelectCar>();
    }
    #endregion
    //===========================================================1

    #region ==========Mouse控制人物旋轉==========

    /// <summary>
    /// 設定透過Input的Method控制人物旋轉
    /// </summary>
    protected override void ProcessMove(PointerEventData pointerEvent)
    {
        base.ProcessMove(pointerEvent);

        // Moves over UI elements are skipped so that using buttons does not also turn the car.
        if (!this.IsPointerOverGameObject(pointerEvent.pointerId))
        {
            // Only horizontal movement since the previous move is passed on.
            ScriptSelectCar.RotateCar(pointerEvent.delta.x);
        }
    }
    #endregion
    //===========================================================2

    #endregion
    //===========================================================3
}
