/*
 * Stand-in for the MCI audio device of winmm.dll (mciSendString, mciGetErrorString) and for
 * kernel32's GetShortPathName, so that C_MCI of 002 runs under Mono on Linux. There is no sound
 * hardware behind it: a recording takes silence for as long as it runs, and playing moves the
 * position with the clock. Devices are kept by alias. WindowsFormsApplication1.dll.config maps
 * winmm.dll and kernel32.dll to this library; it has no GetVolumeInformation.
 * Build: gcc -shared -fPIC -o stubs/libwinmm.so stubs/winmm.c
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>

enum {
    ERR_UNRECOGNIZED_COMMAND = 261, ERR_INVALID_DEVICE_NAME = 263, ERR_UNSUPPORTED_FUNCTION = 274,
    ERR_FILE_NOT_FOUND = 275, ERR_OUTOFRANGE = 282, ERR_DUPLICATE_ALIAS = 289,
    ERR_INVALID_FILE = 296, ERR_BAD_PARAMETER = 298, ERR_CANNOT_WRITE = 300
};

static const struct { int code; const char *text; } errors[] = {
    { ERR_UNRECOGNIZED_COMMAND, "Unbekannter MCI-Befehl." },
    { ERR_INVALID_DEVICE_NAME, "Kein geöffnetes Gerät unter diesem Namen." },
    { ERR_UNSUPPORTED_FUNCTION, "Das Gerät kann diesen Befehl nicht ausführen (Audio hat kein Fenster)." },
    { ERR_FILE_NOT_FOUND, "Die Datei wurde nicht gefunden." },
    { ERR_OUTOFRANGE, "Der Wert liegt außerhalb des Bereichs." },
    { ERR_DUPLICATE_ALIAS, "Der Alias ist schon vergeben." },
    { ERR_INVALID_FILE, "Die Datei ist keine WAV-Datei." },
    { ERR_BAD_PARAMETER, "Ungültiger oder fehlender Parameter." },
    { ERR_CANNOT_WRITE, "Die Datei kann nicht geschrieben werden." },
};

typedef struct device {
    char alias[64];
    int recorder;                 /* opened with "open new" */
    int bits, channels, rate, byterate;
    double recorded;              /* ms recorded so far */
    double length;                /* ms of a file */
    double position, play_to, started;
    int recording, playing, volume;
    struct device *next;
} device;

static device *devices;

static double now_ms(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec * 1000.0 + ts.tv_nsec / 1e6;
}

static device *find(const char *alias)
{
    for (device *d = devices; d; d = d->next)
        if (strcasecmp(d->alias, alias) == 0) return d;
    return NULL;
}

/* Brings recording time and play position up to the clock. */
static void update(device *d)
{
    double t = now_ms();
    if (d->recording) d->recorded += t - d->started;
    if (d->playing) {
        d->position += t - d->started;
        if (d->position >= d->play_to) { d->position = d->play_to; d->playing = 0; }
    }
    d->started = t;
}

/* mciSendString has brought d up to the clock before each command. */
static double length_of(device *d)
{
    return d->recorder ? d->recorded : d->length;
}

/* Splits the command into words; a double-quoted word may hold spaces. */
static int split(char *s, char **w, int max)
{
    int n = 0;
    while (*s && n < max) {
        while (*s == ' ' || *s == '\t') s++;
        if (!*s) break;
        if (*s == '"') {
            w[n++] = ++s;
            while (*s && *s != '"') s++;
        } else {
            w[n++] = s;
            while (*s && *s != ' ' && *s != '\t') s++;
        }
        if (*s) *s++ = 0;
    }
    return n;
}

static unsigned get32(const unsigned char *p) { return p[0] | p[1] << 8 | p[2] << 16 | (unsigned)p[3] << 24; }

static void put32(unsigned char *p, unsigned v) { for (int i = 0; i < 4; i++) p[i] = v >> (8 * i); }

/* Length of a WAV file in ms from its fmt and data chunks, or -1. */
static double wav_length(FILE *f)
{
    unsigned char h[12], c[8], fmt[16];
    unsigned byterate = 0;
    if (fread(h, 1, 12, f) != 12 || memcmp(h, "RIFF", 4) || memcmp(h + 8, "WAVE", 4)) return -1;
    while (fread(c, 1, 8, f) == 8) {
        unsigned size = get32(c + 4);
        if (!memcmp(c, "fmt ", 4)) {
            if (size < 16 || fread(fmt, 1, 16, f) != 16) return -1;
            byterate = get32(fmt + 8);
            fseek(f, size - 16 + (size & 1), SEEK_CUR);
        } else if (!memcmp(c, "data", 4)) {
            return byterate ? size * 1000.0 / byterate : -1;
        } else fseek(f, size + (size & 1), SEEK_CUR);
    }
    return -1;
}

static int open_device(char **w, int n)
{
    const char *alias = NULL;
    for (int i = 2; i + 1 < n; i++)
        if (!strcasecmp(w[i], "alias")) alias = w[i + 1];
    if (!alias || strlen(alias) >= sizeof(((device *)0)->alias)) return ERR_BAD_PARAMETER;
    if (find(alias)) return ERR_DUPLICATE_ALIAS;
    device *d = calloc(1, sizeof *d);
    if (!strcasecmp(w[1], "new")) {
        d->recorder = 1;
    } else {
        FILE *f = fopen(w[1], "rb");
        if (!f) { free(d); return ERR_FILE_NOT_FOUND; }
        d->length = wav_length(f);
        fclose(f);
        if (d->length < 0) { free(d); return ERR_INVALID_FILE; }
    }
    strcpy(d->alias, alias);
    d->bits = 8; d->channels = 1; d->rate = 11025; d->byterate = 11025; d->volume = 1000;
    d->next = devices;
    devices = d;
    return 0;
}

static int set_device(device *d, char **w, int n)
{
    for (int i = 2; i < n; i++) {
        int *v = NULL;
        if (!strcasecmp(w[i], "time") && i + 2 < n && !strcasecmp(w[i + 1], "format")) {
            if (strcasecmp(w[i + 2], "ms") && strcasecmp(w[i + 2], "milliseconds")) return ERR_BAD_PARAMETER;
            i += 2;
            continue;
        }
        if (!strcasecmp(w[i], "bitspersample")) v = &d->bits;
        else if (!strcasecmp(w[i], "channels")) v = &d->channels;
        else if (!strcasecmp(w[i], "samplespersec")) v = &d->rate;
        else if (!strcasecmp(w[i], "bytespersec")) v = &d->byterate;
        if (!v || i + 1 >= n || atoi(w[i + 1]) <= 0) return ERR_BAD_PARAMETER;
        *v = atoi(w[++i]);
    }
    return 0;
}

/* Writes what was recorded, silence in the set format, as a WAV file. */
static int save_device(device *d, char *path)
{
    for (char *p = path; *p; p++) if (*p == '\\') *p = '/';
    int align = d->channels * d->bits / 8;
    unsigned bytes = (unsigned)(length_of(d) * d->byterate / 1000.0) / align * align;
    unsigned char h[44];
    memcpy(h, "RIFF", 4); put32(h + 4, 36 + bytes); memcpy(h + 8, "WAVEfmt ", 8);
    put32(h + 16, 16); put32(h + 20, 1 | d->channels << 16);
    put32(h + 24, d->rate); put32(h + 28, d->byterate); put32(h + 32, align | d->bits << 16);
    memcpy(h + 36, "data", 4); put32(h + 40, bytes);
    FILE *f = fopen(path, "wb");
    if (!f) return ERR_CANNOT_WRITE;
    fwrite(h, 1, 44, f);
    for (unsigned i = 0; i < bytes; i++) fputc(d->bits == 8 ? 0x80 : 0, f);
    return fclose(f) ? ERR_CANNOT_WRITE : 0;
}

static int status_device(device *d, char **w, int n, char *ret, int len)
{
    double v;
    if (n < 3) return ERR_BAD_PARAMETER;
    if (!strcasecmp(w[2], "length")) v = length_of(d);
    else if (!strcasecmp(w[2], "position")) v = d->position;
    else if (!strcasecmp(w[2], "level")) v = 0;          /* no input: the level of silence */
    else return ERR_BAD_PARAMETER;
    if (ret && len > 0) snprintf(ret, len, "%d", (int)v);
    return 0;
}

static int play_device(device *d, char **w, int n)
{
    double len = length_of(d), from = d->position, to = len;
    for (int i = 2; i + 1 < n; i++) {
        if (!strcasecmp(w[i], "from")) from = atof(w[++i]);
        else if (!strcasecmp(w[i], "to")) to = atof(w[++i]);
    }
    if (from < 0 || to > len || from > to) return ERR_OUTOFRANGE;
    d->recording = 0;
    d->position = from;
    d->play_to = to;
    d->playing = 1;
    return 0;
}

int mciSendString(const char *command, char *ret, int len, void *callback)
{
    char buf[1024], *w[32];
    (void)callback;
    if (ret && len > 0) *ret = 0;
    snprintf(buf, sizeof buf, "%s", command);
    int n = split(buf, w, 32);
    if (n < 2) return ERR_UNRECOGNIZED_COMMAND;
    if (!strcasecmp(w[0], "open")) return open_device(w, n);
    device *d = find(w[1]);
    if (!d) return ERR_INVALID_DEVICE_NAME;
    update(d);
    if (!strcasecmp(w[0], "set")) return set_device(d, w, n);
    if (!strcasecmp(w[0], "status")) return status_device(d, w, n, ret, len);
    if (!strcasecmp(w[0], "play")) return play_device(d, w, n);
    if (!strcasecmp(w[0], "save")) return n < 3 ? ERR_BAD_PARAMETER : save_device(d, w[2]);
    if (!strcasecmp(w[0], "record")) {
        if (!d->recorder) return ERR_UNSUPPORTED_FUNCTION;
        d->playing = 0;
        d->recording = 1;
        return 0;
    }
    if (!strcasecmp(w[0], "seek")) {
        double to = n > 3 && !strcasecmp(w[2], "to") ? atof(w[3]) : -1;
        if (to < 0 || to > length_of(d)) return ERR_OUTOFRANGE;
        d->playing = d->recording = 0;
        d->position = to;
        return 0;
    }
    if (!strcasecmp(w[0], "pause") || !strcasecmp(w[0], "stop")) {
        d->playing = d->recording = 0;
        return 0;
    }
    if (!strcasecmp(w[0], "resume")) {
        d->playing = d->position < d->play_to;
        return 0;
    }
    if (!strcasecmp(w[0], "close")) {
        for (device **p = &devices; *p; p = &(*p)->next)
            if (*p == d) { *p = d->next; break; }
        free(d);
        return 0;
    }
    if (!strcasecmp(w[0], "setaudio")) {
        if (n < 5 || strcasecmp(w[2], "volume") || strcasecmp(w[3], "to")) return ERR_BAD_PARAMETER;
        int v = atoi(w[4]);
        if (v < 0 || v > 1000) return ERR_OUTOFRANGE;
        d->volume = v;
        return 0;
    }
    if (!strcasecmp(w[0], "put")) return ERR_UNSUPPORTED_FUNCTION;
    return ERR_UNRECOGNIZED_COMMAND;
}

/* Returns nonzero when it has a text for the code. */
int mciGetErrorString(int code, char *buf, int len)
{
    for (size_t i = 0; i < sizeof errors / sizeof errors[0]; i++)
        if (errors[i].code == code) {
            snprintf(buf, len, "%s", errors[i].text);
            return 1;
        }
    return 0;
}

/* Linux paths have no short form: the path comes back as it is. */
int GetShortPathName(const char *longpath, char *shortpath, int len)
{
    snprintf(shortpath, len, "%s", longpath);
    return (int)strlen(longpath);
}
