/* Stand-in for GetBinaryType from the Windows API (kernel32.dll): reads the PE header of the file
 * and tells a 64-bit image from a 32-bit one. A missing file, or one that is no PE image, fails. */
#include <stdint.h>
#include <stdio.h>

#define SCS_32BIT_BINARY 0
#define SCS_64BIT_BINARY 6

static int readAt(FILE *file, long offset, void *buffer, size_t size)
{
	return fseek(file, offset, SEEK_SET) == 0 && fread(buffer, 1, size, file) == size;
}

int GetBinaryType(const char *lpApplicationName, uint32_t *lpBinaryType)
{
	FILE *file = lpApplicationName ? fopen(lpApplicationName, "rb") : NULL;
	if (!file) return 0;

	unsigned char mz[2], pe[6];
	uint32_t peOffset;
	int ok = readAt(file, 0, mz, 2) && mz[0] == 'M' && mz[1] == 'Z'
		&& readAt(file, 0x3C, &peOffset, 4)
		&& readAt(file, (long)peOffset, pe, 6) && pe[0] == 'P' && pe[1] == 'E' && pe[2] == 0 && pe[3] == 0;
	fclose(file);
	if (!ok) return 0;

	uint16_t machine = (uint16_t)(pe[4] | pe[5] << 8);
	/* x64, arm64 and Itanium images are 64-bit; i386 and the rest are 32-bit. */
	*lpBinaryType = (machine == 0x8664 || machine == 0xAA64 || machine == 0x0200) ? SCS_64BIT_BINARY : SCS_32BIT_BINARY;
	return 1;
}
