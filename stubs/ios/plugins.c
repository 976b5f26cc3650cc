/* Stand-in for the game's native iOS plugins (its Objective-C code and the services behind it:
 * alerts, Game Center, Facebook, Chartboost, RevMob, banner ads, Flurry analytics, sharing), built
 * as lib__Internal.so so that [DllImport("__Internal")] finds it. Nothing is signed in and no ad
 * is ever cached; each call prints what was asked. The device's answers come in through the
 * example's `send`. No state and no calls back into managed code. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define SAY(...) (printf("[native] " __VA_ARGS__), printf("\n"), fflush(stdout))

/* PJUtils */
void ShowProgressHUD(void) {}
void HideProgressHUD(void) {}
int TestVersion(void) { return 0; }
void ShowMessage(const char *title, const char *msg) { SAY("%s: %s", title, msg); }
void ShowAlert(const char *title, const char *msg, const char *secondButton, const char *object, const char *method) {
    SAY("alert \"%s\" \"%s\" [Cancel] [%s] -> %s.%s", title, msg, secondButton, object, method);
}
char *GetPSTTime(void) {
    char text[64];
    time_t now = time(NULL);
    strftime(text, sizeof text, "%Y-%m-%d %H:%M:%S", gmtime(&now));
    return strdup(text);
}

/* Game Center */
void SetGameCenterCallbackHandler(const char *target) {}
void RefreshGameCenter(void) { SAY("Game Center refresh"); }
void FetchGameCenterData(const char *leaderboard, int playerScope, int timeScope, const char *callback) {
    SAY("Game Center fetch %s %d %d -> %s", leaderboard, playerScope, timeScope, callback);
}

/* Facebook */
void SetFacebookCallbackHandler(const char *target) {}
void FacebookStart(void) {}
void FacebookLogin(void) { SAY("Facebook login"); }
void FacebookLogout(void) { SAY("Facebook logout"); }
void FacebookReportScore(int score) { SAY("Facebook report score %d", score); }
void FacebookInvite(const char *msg) { SAY("Facebook invite %s", msg); }
int FacebookHasToken(void) { return 0; }
void FacebookFetchLeaderboard(void) { SAY("Facebook fetch leaderboard"); }

/* Chartboost, RevMob and banner ads */
void ChartBoostSetup(const char *key, const char *secret) {}
void SetChartBoostCallbackHandler(const char *target) {}
void ChartBoostCacheInterstitial(void) { SAY("Chartboost cache interstitial"); }
void ChartBoostCacheMoreGames(void) { SAY("Chartboost cache more games"); }
int ChartBoostHasCachedInterstitial(void) { return 0; }
void ChartBoostShowInterstitial(void) { SAY("Chartboost show interstitial"); }
void ChartBoostShowMoreGames(void) { SAY("Chartboost show more games"); }
void RevmobSetup(const char *key) {}
void SetRevmobCallbackHandler(const char *target) {}
void RevmobCacheInterstitial(void) { SAY("RevMob cache interstitial"); }
int RevmobHasCachedInterstitial(void) { return 0; }
void RevmobShowInterstitial(void) { SAY("RevMob show interstitial"); }
void AdsSetup(const char *key, const char *secret, float offsetX, float offsetY) {}
void PrefetchConfigs(void) {}
void AdsAdd(void) { SAY("ads add banner"); }
void AdsRemove(void) { SAY("ads remove banner"); }
void AdsShow(void) { SAY("ads show banner"); }
void AdsHide(void) { SAY("ads hide banner"); }
float GetChartboostRatio(void) { return 0.5f; }

/* Flurry and sharing */
void FlurryStart(const char *key) {}
void FlurryLogEvent(const char *eventName, const char *eventParams) {
    SAY("Flurry event %s %s", eventName, eventParams ? eventParams : "");
}
void SetShareManagerCallbackHandler(const char *target) {}
void Share(const char *text, const char *url) { SAY("share \"%s\" %s", text, url); }
void StartAppirater(const char *appID) {}
void ClearNotifications(void) {}
void ScheduleNotification(const char *msg, int days) {}
