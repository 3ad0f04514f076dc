/*
 * Keeps app-wide state in static fields: the current UI and its history stack, the logged-in user,
 * the verification code, location and school lists, the server prefix and display flags. It also
 * offers helpers that parse a hex string to an int, measure the great-circle distance between two
 * latitude/longitude pairs, and destroy a list of GameObjects before unloading unused assets and
 * forcing a garbage collection.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// 配置类，存储用户基本信息和系统界面的一些基本状态
/// </summary>
public class Config : MonoBehaviour {
    //存储当前界面
    public static GameObject curUIObj;
    //UI展示模块
    public static UIMode curUIMode = UIMode.HomePage;
    //UI历史栈


    public static Stack uiObjStack = new Stack();
    //版本号
    public static string versionName;
    
    //当前登录用户
    public static UserInfo curUserInfo = new UserInfo();
    //是否可以点击
    public static bool isClick = true;
    //手机验证码
    public static string code = string.Empty;
    /// <summary>
    /// The phone that Config.code was sent to.
    /// </summary>
    public static string codePhone = string.Empty;
    //当前用户定位所在学校列表
    public static List<string> findSchoolNameList = new List<string>();

    //用户定位位置信息
    public static AddressModel addressModel = new AddressModel();

    /// <summary>
    /// 关于app打折页面详情列表
    /// </summary>
    public static List<GameObject> onePayDetailList = new List<GameObject>();
    //店铺折扣详情列表
    public static List<GameObject> productDetailList = new List<GameObject>();

    /// <summary>
    /// Tween duration in seconds; AnimUtils uses it for both slide tweens and for the coroutine's
    /// wait.
    /// </summary>
    public static float animSpeed = 0.3f;
    /// <summary>
    /// Prefix of every request path in HttpPost; the start points it at the server in use.
    /// </summary>
    public static string serverUrl = "http://203.0.113.10/XPRO/";
    public static bool isAutoLogin = false;//默认每次登录输入
    public static string isNewMessage = "0";
    /// <summary>
    /// 自定义的客服电话
    /// </summary>
    public static string customTelephone;

    public static bool isShowQQ = false;
    public static bool isShowWeiXin = false;
    
    /// <summary>
    /// Adds each digit times its power of 16, mapping A–F in either case to 10–15; for "1F" that is
    /// 1*16 + 15*1 = 31.
    /// </summary>
    public static int GetHexadecimalValue(string strColorValue)
    {
        char[] chars = strColorValue.ToCharArray();

        int value = 0;

        try
        {

            for (int i = 0; i < chars.Length; i++)
            {
                string digit = chars[i].ToString().ToUpper();

                //解决16进制字母问题

                switch (digit)
                {
                    case "A": digit = "10"; break;
                    case "B": digit = "11"; break;
                    case "C": digit = "12"; break;
                    case "D": digit = "13"; break;
                    case "E": digit = "14"; break;
                    case "F": digit = "15"; break;
                    default: break;
                }
                
                // Place weight of the digit, counted from the right end of the string.
                double xishu = System.Math.Pow(16, Convert.ToDouble(chars.Length - i - 1));

                value += Convert.ToInt32(digit) * Convert.ToInt32(xishu);
            }

        }

        catch (Exception ex)
        {
            // Any character other than 0–9 or A–F makes Convert.ToInt32 throw, so the whole result
            // falls back to 0.
            string str= ex.ToString();
            return 0;
        }

        return value;

    }


    /// <summary>
    /// 根据两经纬度标记点坐标算距离
    /// </summary>
    public static double CalcDistance(string school_latitude, string school_longitude, string shops_latitude, string shops_longitude)
    {
       //6371000是地球半径

        double R = 6371.0 * 1000;

        //将十进制度数转化为弧度

        double schoolLatRadian = double.Parse(school_latitude) / 180.0 * Math.PI;

        double schoolLngRadian = double.Parse(school_longitude) / 180.0 * Math.PI;

        double shopsLatRadian = double.Parse(shops_latitude) / 180.0 * Math.PI;

        double shopsLngRadian = double.Parse(shops_longitude) / 180.0 * Math.PI;
        // Spherical law of cosines: this is the cosine of the central angle between the two
        // points.
        double cosAngle = Math.Sin(schoolLatRadian) * Math.Sin(shopsLatRadian) + Math.Cos(schoolLatRadian) * Math.Cos(shopsLatRadian) * Math.Cos(shopsLngRadian - schoolLngRadian);
        // Rounding can push the cosine just outside [-1, 1], where Acos returns NaN, so it is
        // clamped before the angle is scaled to metres.
        return Math.Acos(Math.Max(-1.0, Math.Min(1.0, cosAngle))) * R;

    }

    /// <summary>
    /// 释放游戏对象的引用，醒来无用内存
    /// </summary>
    public static void Dealloc(List<GameObject> gameObjectList)
    {
        foreach (var item in gameObjectList)
        {
            // Destroys immediately rather than at the end of the frame, so the objects are gone
            // before the unload and collection below.
            DestroyImmediate(item);
        }
        gameObjectList.Clear();
        gameObjectList = null;
        //清空无用资源
        Resources.UnloadUnusedAssets();
        //清空无用内存
        System.GC.Collect();
    }

}
