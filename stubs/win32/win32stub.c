/*
 * Stand-in for the Win32 DLL entry points the program calls (user32, winmm, gdi32), for Mono
 * on Linux, where those DLLs do not exist. Built as libwin32stub.so and mapped by the <dllmap>
 * entries of the program's App.config (NetworkRecorder.exe.config).
 *
 *  user32 SystemParametersInfo  screen-saver active flag get/set (SPI 0x10/0x11) kept in memory.
 *  winmm  PlaySound             plays nothing: appends "<flags> <sound>" to the file named by the
 *                               environment variable NR_PLAYSOUND_LOG (if set); a null sound is
 *                               logged as "(stop)".
 *  winmm  mixer*                report no mixer device (0 devices, MMSYSERR_BADDEVICEID).
 *  gdi32  BitBlt                copies nothing and returns 0 (failure): under Mono a Graphics
 *                               HDC is no Windows device context, so there are no pixels to copy.
 */
#include <stdio.h>
#include <stdlib.h>
#include <stdint.h>

#define SPI_GETSCREENSAVEACTIVE 0x0010
#define SPI_SETSCREENSAVEACTIVE 0x0011
#define MMSYSERR_BADDEVICEID 2
#define MMSYSERR_INVALHANDLE 5

static int screen_save_active = 1;

int SystemParametersInfo(unsigned int action, unsigned int param, void *pv, unsigned int winini)
{
    (void)winini;
    switch (action) {
    case SPI_GETSCREENSAVEACTIVE:
        if (pv == NULL)
            return 0;
        *(int32_t *)pv = screen_save_active;
        return 1;
    case SPI_SETSCREENSAVEACTIVE:
        screen_save_active = param ? 1 : 0;
        return 1;
    default:
        return 0;
    }
}

int PlaySound(const char *sound, intptr_t module, int flags)
{
    const char *path = getenv("NR_PLAYSOUND_LOG");
    (void)module;
    if (path != NULL && *path != '\0') {
        FILE *f = fopen(path, "a");
        if (f != NULL) {
            fprintf(f, "%d %s\n", flags, sound != NULL ? sound : "(stop)");
            fclose(f);
        }
    }
    return 1;
}

unsigned int mixerGetNumDevs(void) { return 0; }
unsigned int mixerGetDevCaps(unsigned int id, void *caps, unsigned int size) { (void)id; (void)caps; (void)size; return MMSYSERR_BADDEVICEID; }
unsigned int mixerOpen(void *phmx, unsigned int id, intptr_t cb, intptr_t inst, unsigned int flags) { (void)phmx; (void)id; (void)cb; (void)inst; (void)flags; return MMSYSERR_BADDEVICEID; }
unsigned int mixerGetLineInfo(void *h, void *line, unsigned int flags) { (void)h; (void)line; (void)flags; return MMSYSERR_INVALHANDLE; }
unsigned int mixerGetLineControls(void *h, void *ctls, unsigned int flags) { (void)h; (void)ctls; (void)flags; return MMSYSERR_INVALHANDLE; }
unsigned int mixerSetControlDetails(void *h, void *details, unsigned int flags) { (void)h; (void)details; (void)flags; return MMSYSERR_INVALHANDLE; }
unsigned int mixerGetControlDetails(void *h, void *details, unsigned int flags) { (void)h; (void)details; (void)flags; return MMSYSERR_INVALHANDLE; }
unsigned int mixerClose(void *h) { (void)h; return MMSYSERR_INVALHANDLE; }

int64_t BitBlt(void *hdc, int x, int y, int w, int h, void *src, int sx, int sy, int rop)
{
    (void)hdc; (void)x; (void)y; (void)w; (void)h; (void)src; (void)sx; (void)sy; (void)rop;
    return 0;
}
