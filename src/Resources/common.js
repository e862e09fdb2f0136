/// <summary>
/// Helpers of LoopTreeView.js.
/// </summary>

/// <summary>
/// Returns the check box that the current event was raised on, or null for any other element.
/// </summary>
function GetEventCheckBox()
{
	var element=window.event.srcElement;
	if (element.tagName=="INPUT"&&element.type=="checkbox")
		return element;
	return null;
}

/// <summary>
/// Returns the element that holds the child nodes of the node that the check box belongs to, or
/// null for a leaf. A node is drawn as a table, and its children follow it in the next sibling
/// element, which is not a table.
/// </summary>
function GetChildNodesElement(checkBox)
{
	var table=checkBox;
	while (table.tagName!="TABLE")
		table=table.parentNode;
	var next=table.nextElementSibling;
	if (next==null||next.tagName=="TABLE")
		return null;
	return next;
}

/// <summary>
/// Returns the check boxes under the element; none when the element is null.
/// </summary>
function GetCheckBoxes(element)
{
	var checkBoxes=[];
	if (element==null)
		return checkBoxes;
	var inputs=element.getElementsByTagName("input");
	for (var i=0;i<inputs.length;i++)
	{
		if (inputs[i].type=="checkbox")
			checkBoxes.push(inputs[i]);
	}
	return checkBoxes;
}
