/*
 * Stand-in for the native XAM toolkit (xam_toolkit.dll) of the XAM stand-in in this folder: it
 * answers from the one store of xam.dll.so, which it is linked against. Written from its callers
 * in src/.
 */
#include "xam.h"

XAM_EXPORT int XAMToolkit_IsXStreamField(int64_t h, const char *name, bool *out)
{
	return xamstub_IsXStream(h, name, out);
}

XAM_EXPORT int XAMToolkit_IsPropertyField(int64_t h, const char *name, bool *out)
{
	bool stream;
	int st = xamstub_IsXStream(h, name, &stream);
	if (!st)
		*out = !stream;
	return st;
}

XAM_EXPORT int XAMToolkit_IsValidXUID(const unsigned char *xuid, bool *out)
{
	*out = xamstub_XUIDValid(xuid);
	return 0;
}

XAM_EXPORT int XAMToolkit_XUIDtoString(const unsigned char *xuid, char *out)
{
	return xamstub_XUIDText(xuid, out);
}

XAM_EXPORT int XAMToolkit_StringtoXUID(const char *text, unsigned char *xuid)
{
	return xamstub_XUIDParse(text, xuid);
}
