/*
 * Stands in for the joystick SDK's native library (libzenvaria_ixdalix.so on the device), with
 * only the functions the game calls through MotionSdkLib. The axes are the latest magnetic
 * reading's offset from the calibration baseline, divided by the field range taken from the SDK
 * data (the first number of its comma-separated list). Readings are taken only while started.
 * The screen rotation is Unity's ScreenOrientation value; it only decides IsLandscapeLeftVR.
 */
#include <stdlib.h>

#define LANDSCAPE_LEFT 3

static int started;
static float range = 50.0f;	/* field change (uT) that moves the stick fully, until data is loaded */
static float reading[3];
static float baseline[3];
static int rotation;

int StartSdk(void) { started = 1; return started; }

void StopSdk(void) { started = 0; }

/* Returns 1 (SUCCESS) when the data is a list of numbers whose first one is a usable range, else 0. */
int InitSdkFromServer(int sdkType, int sensorAvg, const char *sdkData)
{
	const char *p = sdkData;
	char *end;
	float first = 0;
	int count = 0;

	if (sdkType < 0 || sensorAvg < 1 || p == NULL)
		return 0;
	for (;;) {
		double v = strtod(p, &end);
		if (end == p)
			return 0;
		if (count++ == 0)
			first = (float)v;
		while (*end == ' ')
			end++;
		if (*end == '\0')
			break;
		if (*end != ',')
			return 0;
		p = end + 1;
	}
	if (first <= 0)
		return 0;
	range = first;
	return 1;
}

void ResetCal(float x, float y, float z) { baseline[0] = x; baseline[1] = y; baseline[2] = z; }

void UpdateData(float x, float y, float z, int rot)
{
	if (!started)
		return;
	reading[0] = x; reading[1] = y; reading[2] = z;
	rotation = rot;
}

float GetRawX(void) { return (reading[0] - baseline[0]) / range; }
float GetRawY(void) { return (reading[1] - baseline[1]) / range; }

static float clamp(float v) { return v < -1 ? -1 : v > 1 ? 1 : v; }

float GetX(void) { return clamp(GetRawX()); }
float GetY(void) { return clamp(GetRawY()); }

float GetBaselineX(void) { return baseline[0]; }
float GetBaselineY(void) { return baseline[1]; }
float GetBaselineZ(void) { return baseline[2]; }

int IsLandscapeLeftVR(void) { return rotation == LANDSCAPE_LEFT; }
