/*
 * A touch input module that turns the selected car by the pointer's horizontal movement when the
 * pointer is not over UI, through SelectCar.RotateCar.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchInputSelectCar : TouchInputModule
{
    SelectCar ScriptSelectCar;

    protected override void Awake()
    {
        base.Awake();
        // Expects SelectCar on the same GameObject; RotateCar is called on it during moves.
        ScriptSelectCar = gameObject.GetComponent<SelectCar>();
    }

    protected override void ProcessMove(PointerEventData pointerEvent)
    {
        base.ProcessMove(pointerEvent);

        if (!IsPointerOverGameObject(pointerEvent.pointerId))
            ScriptSelectCar.RotateCar(pointerEvent.delta.x);
    }
}
