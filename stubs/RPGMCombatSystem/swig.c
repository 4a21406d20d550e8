/* Stand-in for the native combat library RPGMCombatSystem: the callbacks the C# side registers (errors, strings). */
#include <stdlib.h>
#include <string.h>
#include "RPGMCombatSystem.h"

typedef void (*ExceptionCallback)(const char *message);
typedef void (*ExceptionArgumentCallback)(const char *message, const char *param);
typedef char *(*StringCallback)(const char *s);

static ExceptionCallback application_error;
static ExceptionArgumentCallback argument_null;
static StringCallback make_string;

EXPORT void SWIGRegisterExceptionCallbacks_RPGMCombatSystem(ExceptionCallback application)
{
	application_error = application;
}

EXPORT void SWIGRegisterExceptionArgumentCallbacks_RPGMCombatSystem(ExceptionArgumentCallback null_arg)
{
	argument_null = null_arg;
}

EXPORT void SWIGRegisterStringCallback_RPGMCombatSystem(StringCallback callback)
{
	make_string = callback;
}

/* A returned string is freed by the caller: hand out a copy (made by C# once it registered). */
char *swig_string(const char *s)
{
	if (s == NULL)
		return NULL;
	return make_string ? make_string(s) : strdup(s);
}

void swig_application_error(const char *message)
{
	if (application_error)
		application_error(message);
}

void swig_argument_null(const char *message, const char *param)
{
	if (argument_null)
		argument_null(message, param);
}
