/*
 * Toggle group that raises OnChange with the newly active toggle whenever a Toggle on a direct
 * child of this object turns on. Start subscribes to each such child's onValueChanged, so toggles
 * added after Start are not watched. Turn-off events are ignored, so switching from one toggle to
 * another fires once.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class BetterToggleGroup : UnityEngine.UI.ToggleGroup {
    public delegate void ChangedEventHandler(Toggle newActive);
    public event ChangedEventHandler OnChange;

    protected override void Start()
    {
        foreach(Transform t in this.gameObject.transform)
        {
            Toggle childToggle = t.gameObject.GetComponent<Toggle>();
            if(childToggle)
            {
                childToggle.onValueChanged.AddListener((isSelected) => {
                    if (!isSelected)
                        return;
                    var current = this.Active();

                    this.DoOnChange(current);
                });
            }
        }
    }

    public Toggle Active()
    {
        // Returns null when no toggle in the group is on.
        return this.ActiveToggles().FirstOrDefault();
    }

    protected virtual void DoOnChange(Toggle newactive) {
        if (OnChange != null)
            OnChange(newactive);
    }

}
