/* Stand-in for the screen readers' DLLs as Mono reaches them: the NVDA controller client (nvdaControllerClient32.dll)
   and PC-Talker's Pctkusr.dll (SoundMessage), with the three kernel32 entry points (LoadLibrary, GetProcAddress,
   FreeLibrary) through which the program loads Pctkusr.dll. The readers are host programs: a plain stand-in that is
   always running and writes what it is given, one line each, to the file named by SCREENREADER_OUT, else to stderr.
   One library, built under each DLL's name; LoadLibrary("X.dll") opens libX.dll.so beside itself. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static void out(const char *what, const char *text)
{
    const char *name = getenv("SCREENREADER_OUT");
    FILE *f = name && *name ? fopen(name, "a") : stderr;
    if (!f) return;
    fprintf(f, "%s%s%s\n", what, text ? " " : "", text ? text : "");
    if (f != stderr) fclose(f);
}

/* UTF-16 as Mono passes a CharSet.Unicode string, to UTF-8. The result is to be freed. */
static char *utf8(const uint16_t *s)
{
    size_t n = 0;
    while (s[n]) n++;
    char *r = malloc(n * 3 + 1), *p = r;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000) c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) *p++ = c;
        else if (c < 0x800) { *p++ = 0xC0 | c >> 6; *p++ = 0x80 | (c & 63); }
        else if (c < 0x10000) { *p++ = 0xE0 | c >> 12; *p++ = 0x80 | (c >> 6 & 63); *p++ = 0x80 | (c & 63); }
        else { *p++ = 0xF0 | c >> 18; *p++ = 0x80 | (c >> 12 & 63); *p++ = 0x80 | (c >> 6 & 63); *p++ = 0x80 | (c & 63); }
    }
    *p = 0;
    return r;
}

static unsigned say(const char *what, const uint16_t *s) { char *t = utf8(s); out(what, t); free(t); return 0; }

unsigned nvdaController_testIfRunning(void) { return 0; }
unsigned nvdaController_speakText(const uint16_t *text) { return say("NVDA speak", text); }
unsigned nvdaController_brailleMessage(const uint16_t *text) { return say("NVDA braille", text); }
unsigned nvdaController_cancelSpeech(void) { out("NVDA cancel", NULL); return 0; }
unsigned nvdaController_setAppSleepMode(int mode) { out(mode ? "NVDA sleep on" : "NVDA sleep off", NULL); return 0; }

/* PC-Talker: the text comes as Mono marshals an ANSI string, in UTF-8. */
int SoundMessage(const char *text, int flags) { out("PC-Talker", text); return 1; }

void *LoadLibrary(const uint16_t *name)
{
    Dl_info self;
    char *n = utf8(name), path[4096];
    dladdr((void *)LoadLibrary, &self);
    const char *slash = strrchr(self.dli_fname, '/');
    snprintf(path, sizeof path, "%.*slib%s.so", slash ? (int)(slash - self.dli_fname + 1) : 0, self.dli_fname, n);
    void *h = dlopen(path, RTLD_NOW);
    free(n);
    return h;
}
void *GetProcAddress(void *module, const char *name) { return module ? dlsym(module, name) : NULL; }
int FreeLibrary(void *module) { return module && dlclose(module) == 0; }
