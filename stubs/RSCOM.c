/* Stand-in for the RSCOM serial-port library and its port, with a loopback plug fitted:
   what is sent comes back; DTR drives DSR and DCD, RTS drives CTS, TXD drives RI. */
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>
#include <sys/resource.h>

#define SZ 65536
static int opened, dtr, rts, txd, timeout = 1000, bufsize = 4096, rxn, txn;
static double bytems, t0, last;
static unsigned char rx[SZ], tx[SZ];

static double now(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec * 1e3 + t.tv_nsec / 1e6;
}

static void pump(void)
{
    int k = 0;
    for (; k < txn && last - (txn - 1 - k) * bytems <= now(); k++)
        if (rxn < bufsize) rx[rxn++] = tx[k];
    memmove(tx, tx + k, txn -= k);
}

int OPENCOM(char *s)
{
    int baud, bits, stop;
    char par;
    if (sscanf(s, "COM%*d:%d,%c,%d,%d", &baud, &par, &bits, &stop) != 4 || baud <= 0
        || !strchr("NEOMS", par) || bits < 5 || bits > 8 || stop < 1 || stop > 2)
        return errno = EINVAL, 0;
    bytems = (1 + bits + (par != 'N') + stop) * 1e3 / baud;
    dtr = rts = txd = rxn = txn = 0;
    return opened = 1;
}

void TIMEOUTS(int ms) { timeout = ms; }
void BUFFERSIZE(int size) { bufsize = size < SZ ? size : SZ; }
void CLOSECOM(void) { opened = rxn = txn = 0; }

void SENDBYTE(int d)
{
    pump();
    if (!opened || txn == SZ) return;
    last = (txn ? last : now()) + bytems;
    tx[txn++] = d;
}

int READBYTE(void)
{
    int c;
    for (double end = now() + timeout; pump(), !rxn; usleep(100))
        if (now() >= end) return -1;
    c = rx[0];
    memmove(rx, rx + 1, --rxn);
    return c;
}

void SENDSTRING(char *s) { while (*s) SENDBYTE((unsigned char)*s++); }

char *READSTRING(void)
{
    char *s = calloc(SZ + 1, 1);
    for (int n = 0, c; n < SZ && (c = READBYTE()) >= 0;) s[n++] = c;
    return s;
}

void CLEARBUFFER(void) { pump(); rxn = 0; }
int INBUFFER(void) { pump(); return rxn; }
int OUTBUFFER(void) { pump(); return txn; }
void DTR(int on) { dtr = on != 0; }
void RTS(int on) { rts = on != 0; }
void TXD(int on) { txd = on != 0; }
int CTS(void) { return opened && rts; }
int DSR(void) { return opened && dtr; }
int RI(void) { return opened && txd; }
int DCD(void) { return opened && dtr; }
int INPUTS(void) { return CTS() + 2 * DSR() + 4 * RI() + 8 * DCD(); }
void TIMEINIT(void) { t0 = now(); }
double TIMEREAD(void) { return now() - t0; }
void DELAY(double ms)
{
    for (double end = now() + ms, t; (t = now()) < end;) usleep((end - t) * 1e3);
}
void REALTIME(void) { setpriority(PRIO_PROCESS, getpid(), -20); }
void NORMALTIME(void) { setpriority(PRIO_PROCESS, getpid(), 0); }
