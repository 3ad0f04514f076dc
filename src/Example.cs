/*
 * Starts analytics with an app key and channel, turns on its logging, and draws two buttons whose
 * clicks call GA.StartLevel and GA.FinishLevel with one level name.
 */
using UnityEngine;
using Umeng;

public class Example : MonoBehaviour {
	void Start () {
		// 初始化统计分析
		Analytics.StartWithAppKeyAndChannelId("app key", "App Store");
		// 日志测试
		Analytics.SetLogEnabled(true);
	}
	
	void OnGUI () {
		if (GUI.Button(new Rect(150, 100, 500, 100), "StartLevel")) {
			// 游戏关卡统计开始
			GA.StartLevel("your level name");
		}
		
		if (GUI.Button(new Rect(150, 300, 500, 100), "FinishLevel")) {
			// 游戏关卡统计结束
			GA.FinishLevel("your level name");
		}
	}
}
