/* Stand-in of the iOS native side: the functions that ActionScript (src/ActionScript.cs)
   imports from "__Internal". Built into lib__Internal.so by UnityEngine.csproj. Each prints the one
   line that the Android stand-in (Android.cs) prints for its twin and does nothing else; billing
   answers unpaid and sign-in never answers. */
#include <stdarg.h>
#include <stdio.h>

static void print(const char *format, ...)
{
    va_list args;
    va_start(args, format);
    vprintf(format, args);
    va_end(args);
    putchar('\n');
    fflush(stdout);
}

void _TakePhoto(int index, const char *callbackname) { print("CAMERA: TakePhoto %d %s", index, callbackname); }
void _TakeHeadPhoto(void) { print("CAMERA: TakeHeadPhoto"); }
void _DeleteFile(void) { print("DELETE-PHOTOS"); }
void _OpenMap(const char *shop_name, const char *shop_address, const char *shop_distance, const char *shop_lat, const char *shop_lng, const char *school_name, const char *school_lat, const char *school_lng)
{
    print("MAP: %s %s %s %s %s %s %s %s", shop_name, shop_address, shop_distance, shop_lat, shop_lng, school_name, school_lat, school_lng);
}
void _ToastHint(const char *content) { print("TOAST: %s", content); }
void _call(const char *number) { print("CALL: %s", number); }
void _payAlipay(const char *productName, const char *productIntro, const char *price) { print("PAY: payAlipay %s %s %s unpaid", productName, productIntro, price); }
void _payWechat(const char *productName, const char *productIntro, const char *price) { print("PAY: payWechat %s %s %s unpaid", productName, productIntro, price); }
void _LoginForQQ(void) { print("SIGN-IN: LoginForQQ"); }
void _LoginForSina(void) { print("SIGN-IN: LoginForSina"); }
void _LoginForWeiXin(void) { print("SIGN-IN: LoginForWeiXin"); }
