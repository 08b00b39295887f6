/* Stand-in for the game GTA2 (gta2.exe), a host that is not rebuilt: a process named gta2 that stores
   the values given on its standard input, one "address value" line each (numbers in C notation,
   0x for hex), as 4-byte little-endian values at those addresses of its own memory, mapping the
   pages when needed, so that the checklist reads real process memory. Each stored line is echoed
   on standard output. It keeps running until it is stopped. */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdio.h>
#include <sys/mman.h>
#include <unistd.h>

int main(void)
{
    long address, value;
    while (scanf("%li %li", &address, &value) == 2)
    {
        long page = address & ~4095L;
        mmap((void *)page, address + 4 - page, PROT_READ | PROT_WRITE,
             MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0);
        *(uint32_t *)address = (uint32_t)value;
        printf("%#lx %ld\n", address, value);
        fflush(stdout);
    }
    for (;;)
    {
        pause();
    }
}
