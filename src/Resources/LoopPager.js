/// <summary>
/// Client script of LoopPager: the key filter of the jump box.
/// </summary>
var LoopPager=
{
	/// <summary>
	/// Lets digits, editing and moving keys and the key codes it is given through, and blocks
	/// every other key. Called from the jump box's keydown as "return LoopPager.KeyFilter(13);".
	/// </summary>
	KeyFilter:function()
	{
		var e=window.event;
		var code=e.keyCode;
		// Digits on the main row and on the keypad
		if ((code>=48&&code<=57&&!e.shiftKey)||(code>=96&&code<=105))
			return true;
		// Backspace, Tab, End, Home, the arrows and Delete
		if (code==8||code==9||(code>=35&&code<=40)||code==46)
			return true;
		for (var i=0;i<arguments.length;i++)
		{
			if (code==arguments[i])
				return true;
		}
		return false;
	}
};
