/*
 * Extends ScrollRect so other code can end a drag in progress. After StopDrag, the next OnDrag
 * ends the drag instead of scrolling, and a new drag clears the flag.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StoppableScroll : ScrollRect
{

  private bool dragStop;
  public StoppableScroll() : base () { }

  public void StopDrag()
  {
    dragStop = true;
  }

  public override void OnBeginDrag(PointerEventData eventData)
  {
    dragStop = false;
    base.OnBeginDrag(eventData);
  }

  public override void OnDrag(PointerEventData eventData)
  {
    if (dragStop)
    {
      eventData.dragging = false;
      OnEndDrag(eventData);
      return;
    }
    base.OnDrag(eventData);
  }
}
