/*
 * Stand-in for the Win32 DLL entry points the program calls (user32, winmm, gdi32), for Mono
 * on Linux, where those DLLs do not exist. Built as libwin32stub.so and mapped by the <dllmap>
 * entries of the program's App.config (NetworkRecorder.exe.config).
 *
 *  user32 SystemParametersInfo  screen-saver active flag get/set (SPI 0x10/0x11) kept in memory.
 *  winmm  PlaySound             plays nothing: appends "<flags> <sound>" to the file named by the
 *                               environment variable NR_PLAYSOUND_LOG (if set); a null sound is
 *                               logged as "(stop)".
 *  winmm  mixerGetNumDevs       reports no mixer device (0), so no other mixer call is made.
 *  gdi32  BitBlt                copies the pixels (SRCCOPY): under Mono a Graphics HDC is the
 *                               libgdiplus Graphics itself, whose second field is its cairo
 *                               context; the source context's surface (a window's X drawable or
 *                               a bitmap) is painted into the destination context. cairo is
 *                               loaded with dlopen. Returns 0 when it cannot copy.
 */
#include <stdio.h>
#include <stdlib.h>
#include <stdint.h>
#include <dlfcn.h>

#define SPI_GETSCREENSAVEACTIVE 0x0010
#define SPI_SETSCREENSAVEACTIVE 0x0011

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

/* The head of a libgdiplus Graphics: its back end, then its cairo context. */
struct gp_graphics_head { int backend; void *ct; };

int64_t BitBlt(void *hdc, int x, int y, int w, int h, void *src, int sx, int sy, int rop)
{
    static void *cairo;
    void *(*get_target)(void *);
    void (*surface_flush)(void *);
    void (*save)(void *), (*restore)(void *), (*identity)(void *), (*fill)(void *), (*reset_clip)(void *);
    void (*set_operator)(void *, int);
    void (*set_source_surface)(void *, void *, double, double);
    void (*rectangle)(void *, double, double, double, double);
    void *dst_ct, *src_ct, *surface;
    (void)rop;
    if (hdc == NULL || src == NULL || w <= 0 || h <= 0)
        return 0;
    if (cairo == NULL && (cairo = dlopen("libcairo.so.2", RTLD_NOW)) == NULL)
        return 0;
    get_target = (void *(*)(void *))dlsym(cairo, "cairo_get_target");
    surface_flush = (void (*)(void *))dlsym(cairo, "cairo_surface_flush");
    save = (void (*)(void *))dlsym(cairo, "cairo_save");
    restore = (void (*)(void *))dlsym(cairo, "cairo_restore");
    identity = (void (*)(void *))dlsym(cairo, "cairo_identity_matrix");
    reset_clip = (void (*)(void *))dlsym(cairo, "cairo_reset_clip");
    fill = (void (*)(void *))dlsym(cairo, "cairo_fill");
    set_operator = (void (*)(void *, int))dlsym(cairo, "cairo_set_operator");
    set_source_surface = (void (*)(void *, void *, double, double))dlsym(cairo, "cairo_set_source_surface");
    rectangle = (void (*)(void *, double, double, double, double))dlsym(cairo, "cairo_rectangle");
    dst_ct = ((struct gp_graphics_head *)hdc)->ct;
    src_ct = ((struct gp_graphics_head *)src)->ct;
    if (dst_ct == NULL || src_ct == NULL)
        return 0;
    surface = get_target(src_ct);
    surface_flush(surface);
    save(dst_ct);
    identity(dst_ct);
    reset_clip(dst_ct);
    set_operator(dst_ct, 1 /* CAIRO_OPERATOR_SOURCE */);
    set_source_surface(dst_ct, surface, x - sx, y - sy);
    rectangle(dst_ct, x, y, w, h);
    fill(dst_ct);
    restore(dst_ct);
    surface_flush(get_target(dst_ct));
    return 1;
}
