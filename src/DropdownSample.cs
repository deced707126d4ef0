/*
 * On a button click, writes both dropdowns' selected indices to a label, or an error if the
 * placeholder dropdown has no selection.
 */
using TMPro;
using UnityEngine;

public class DropdownSample : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;
    [SerializeField]
    private TMP_Dropdown dropdownWithoutPlaceholder;
    [SerializeField]
    private TMP_Dropdown dropdownWithPlaceholder;

    public void OnButtonClick()
    {
        // Any value below 0 counts as no selection.
        text.text = dropdownWithPlaceholder.value > -1
            ? "Selected values:\n" + dropdownWithoutPlaceholder.value.ToString()
                + " - " + dropdownWithPlaceholder.value.ToString()
            : "Error: Please make a selection";
    }
}
