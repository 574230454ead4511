/* Stand-in for winmm.dll, the MIDI driver and the unit on its cable, for machines that have none: only the functions MidiLib.MidiFunction calls. */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define MM_MIM_LONGDATA 0x3C4
#define MMSYSERR_ALLOCATED 4
#define MMSYSERR_INVALHANDLE 5
#define MIDIERR_STILLPLAYING 65
#define QUEUE 64

/* laid out as MidiFunction.MIDIHDR, MIDIINCAPS and MIDIOUTCAPS marshal them */
typedef struct { unsigned char *data; int bufferLength, bytesRecorded, user, flags; void *lpNext; int reserved, offset, dwReserved[4]; } MIDIHDR;
typedef struct { short wMid, wPid; int vDriverVersion; char szPname[32]; int dwSupport; } MIDIINCAPS;
typedef struct { short wMid, wPid; int vDriverVersion; char szPname[32]; short wTechnology, wVoices, wNotes, wChannelMask; int dwSupport; } MIDIOUTCAPS;
typedef void (*Callback)(void *handle, unsigned msg, int instance, void *param1, int param2);

static struct { pthread_mutex_t lock; pthread_cond_t queued; unsigned gen; Callback cb; int instance, open; MIDIHDR *queue[QUEUE]; int head, count; }
	in = { PTHREAD_MUTEX_INITIALIZER, PTHREAD_COND_INITIALIZER };
/* sending: the header of the long message on its way, until transmit is done with it */
static struct { Callback cb; int instance, started; pthread_t sender; MIDIHDR *sending; unsigned char *data; int length; } out;

unsigned timeGetTime(void)
{
	struct timespec t;
	clock_gettime(CLOCK_MONOTONIC, &t);
	return (unsigned)(t.tv_sec * 1000 + t.tv_nsec / 1000000);
}

unsigned midiInGetNumDevs(void) { return 1; }
unsigned midiOutGetNumDevs(void) { return 1; }

unsigned midiInGetDevCaps(unsigned id, MIDIINCAPS *caps, unsigned size)
{
	memset(caps, 0, size);
	strcpy(caps->szPname, "Stand-in MIDI In");
	return 0;
}

unsigned midiOutGetDevCaps(unsigned id, MIDIOUTCAPS *caps, unsigned size)
{
	memset(caps, 0, size);
	strcpy(caps->szPname, "Stand-in MIDI Out");
	return 0;
}

int midiInOpen(void **handle, unsigned id, Callback cb, int instance, int flags)
{
	pthread_mutex_lock(&in.lock);
	if (in.open) { pthread_mutex_unlock(&in.lock); return MMSYSERR_ALLOCATED; }
	in.open = 1;
	in.gen++; /* a player of an earlier open stops */
	in.cb = cb;
	in.instance = instance;
	in.count = 0;
	pthread_mutex_unlock(&in.lock);
	*handle = &in;
	return 0;
}

int midiOutOpen(void **handle, unsigned id, Callback cb, int instance, int flags)
{
	out.cb = cb;
	out.instance = instance;
	*handle = &out;
	return 0;
}

/* the queued buffers go back to the program, empty, through the callback */
int midiInReset(void *handle)
{
	MIDIHDR *done[QUEUE];
	pthread_mutex_lock(&in.lock);
	int n = in.count;
	for (int i = 0; i < n; i++) done[i] = in.queue[(in.head + i) % QUEUE];
	in.gen++;
	in.count = 0;
	pthread_cond_broadcast(&in.queued);
	pthread_mutex_unlock(&in.lock);
	for (int i = 0; i < n; i++)
	{
		done[i]->bytesRecorded = 0;
		in.cb(&in, MM_MIM_LONGDATA, in.instance, done[i], 0);
	}
	return 0;
}

/* as the driver, refuses while a buffer is queued */
int midiInClose(void *handle)
{
	pthread_mutex_lock(&in.lock);
	int queued = in.count;
	if (!queued)
	{
		in.open = 0;
		in.gen++;
		pthread_cond_broadcast(&in.queued);
	}
	pthread_mutex_unlock(&in.lock);
	return queued ? MIDIERR_STILLPLAYING : 0;
}
int midiOutReset(void *handle) { return 0; }
int midiOutClose(void *handle) { return 0; }
int midiInPrepareHeader(void *handle, MIDIHDR *hdr, int size) { return 0; }
int midiInUnprepareHeader(void *handle, MIDIHDR *hdr, int size) { return 0; }
int midiOutPrepareHeader(void *handle, MIDIHDR *hdr, int size) { return 0; }
int midiOutUnprepareHeader(void *handle, MIDIHDR *hdr, int size) { return __atomic_load_n(&out.sending, __ATOMIC_SEQ_CST) == hdr ? MIDIERR_STILLPLAYING : 0; }

int midiInAddBuffer(void *handle, MIDIHDR *hdr, int size)
{
	pthread_mutex_lock(&in.lock);
	if (in.count < QUEUE)
	{
		in.queue[(in.head + in.count) % QUEUE] = hdr;
		in.count++;
		pthread_cond_signal(&in.queued);
	}
	pthread_mutex_unlock(&in.lock);
	return 0;
}

/* plays the file: each F0...F7 message into the next queued buffer, then the callback */
static void *play(void *arg)
{
	unsigned gen = (unsigned)(size_t)arg;
	FILE *f = fopen(getenv("STANDIN_MIDI_IN"), "rb");
	unsigned char msg[1024];
	int len = 0, c;
	while (f && (c = fgetc(f)) != EOF)
	{
		if (c == 0xF0) len = 0;
		if (len < (int)sizeof msg) msg[len++] = (unsigned char)c;
		if (c != 0xF7 || msg[0] != 0xF0) continue;
		pthread_mutex_lock(&in.lock);
		while (in.gen == gen && in.count == 0) pthread_cond_wait(&in.queued, &in.lock);
		if (in.gen != gen) { pthread_mutex_unlock(&in.lock); break; }
		MIDIHDR *hdr = in.queue[in.head];
		in.head = (in.head + 1) % QUEUE;
		in.count--;
		Callback cb = in.cb;
		int instance = in.instance;
		pthread_mutex_unlock(&in.lock);
		hdr->bytesRecorded = len < hdr->bufferLength ? len : hdr->bufferLength;
		memcpy(hdr->data, msg, hdr->bytesRecorded);
		cb(&in, MM_MIM_LONGDATA, instance, hdr, 0);
		len = 0;
	}
	if (f) fclose(f);
	return NULL;
}

int midiInStart(void *handle)
{
	pthread_t t;
	if (!getenv("STANDIN_MIDI_IN")) return 0;
	pthread_mutex_lock(&in.lock);
	unsigned gen = in.gen;
	pthread_mutex_unlock(&in.lock);
	if (pthread_create(&t, NULL, play, (void *)(size_t)gen) == 0) pthread_detach(t);
	return 0;
}

/* each message sent goes as one line of hex bytes to the file named by STANDIN_MIDI_OUT */
static void logBytes(const unsigned char *bytes, int n)
{
	const char *path = getenv("STANDIN_MIDI_OUT");
	FILE *f = path ? fopen(path, "a") : NULL;
	if (!f) return;
	for (int i = 0; i < n; i++) fprintf(f, i ? " %02X" : "%02X", bytes[i]);
	fputc('\n', f);
	fclose(f);
}

int midiOutShortMsg(void *handle, int msg)
{
	unsigned char bytes[3] = { msg & 0xFF, (msg >> 8) & 0xFF, (msg >> 16) & 0xFF };
	if (!handle) return MMSYSERR_INVALHANDLE;
	logBytes(bytes, (bytes[0] & 0xE0) == 0xC0 ? 2 : 3);
	return 0;
}

/* a long message goes as on the cable, 320 us a byte, after midiOutLongMsg has returned */
static void *transmit(void *arg)
{
	struct timespec t = { 0, out.length * 320000L };
	nanosleep(&t, NULL);
	logBytes(out.data, out.length);
	__atomic_store_n(&out.sending, NULL, __ATOMIC_SEQ_CST);
	return NULL;
}

int midiOutLongMsg(void *handle, MIDIHDR *hdr, int size)
{
	if (!handle) return MMSYSERR_INVALHANDLE;
	if (out.started) pthread_join(out.sender, NULL);
	out.data = hdr->data;
	out.length = hdr->bufferLength;
	out.sending = hdr;
	out.started = pthread_create(&out.sender, NULL, transmit, NULL) == 0;
	return 0;
}
