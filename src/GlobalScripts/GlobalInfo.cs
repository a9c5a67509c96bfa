/*
 * Holds static flags and the current level number, shared across scenes by the menu and battle
 * scripts. Only the initializers shown set starting values, so the values last for the app
 * session.
 */
using UnityEngine;

namespace GlobalScripts
{
public static class GlobalInfo {
		public static bool cameraFlag;
		public static bool cameraTrans;
		public static bool isStartlauch;
		public static int levelnumber=0;
		public static bool isPause=false;
		public static bool istankshell;
		public static bool isMultishell;
		public static bool isstart;
		public static bool isLeftArrow;
		public static bool isRightArrow;
		public static bool isSound=true;
		public static bool isMusic=true;
		public static bool isReadbolt=true;
	
	}

}
