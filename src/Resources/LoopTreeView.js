/// <summary>
/// Client script of LoopTreeView, set on the tree's onclick. Uses the helpers in common.js.
/// </summary>

/// <summary>
/// Multi mode: every check box under the clicked node takes the state of the node's own box.
/// </summary>
function CheckEventMulti()
{
	var checkBox=GetEventCheckBox();
	if (checkBox==null)
		return;
	var checkBoxes=GetCheckBoxes(GetChildNodesElement(checkBox));
	for (var i=0;i<checkBoxes.length;i++)
		checkBoxes[i].checked=checkBox.checked;
}

/// <summary>
/// Single mode: every other check box in the tree is unchecked when one is checked.
/// </summary>
function CheckEventSingle(treeId)
{
	var checkBox=GetEventCheckBox();
	if (checkBox==null||!checkBox.checked)
		return;
	var checkBoxes=GetCheckBoxes(document.getElementById(treeId));
	for (var i=0;i<checkBoxes.length;i++)
	{
		if (checkBoxes[i]!=checkBox)
			checkBoxes[i].checked=false;
	}
}
