/*
 * Stand-in for the Windows GDI (gdi32.dll) under Mono: the five calls that Renderer declares,
 * over libgdiplus. A handle to a bitmap is the libgdiplus bitmap that Bitmap.GetHbitmap returns;
 * a memory device context only holds the bitmap selected into it. Not the real GDI.
 */
#include <stdint.h>
#include <stdlib.h>

typedef struct { int x, y, width, height; } GpRect;
/* libgdiplus fills more than the first five fields: the padding gives it room. */
typedef struct { unsigned width, height; int stride, format; uint8_t *scan0; char rest[256]; } BitmapData;
typedef struct { void *bitmap; } MemoryDC;

extern int GdipBitmapLockBits(void *bitmap, const GpRect *rect, unsigned flags, int format, BitmapData *data);
extern int GdipBitmapUnlockBits(void *bitmap, BitmapData *data);
extern int GdipDisposeImage(void *image);

enum { LOCK_READ = 1, LOCK_WRITE = 2, FORMAT_32BPP_ARGB = 0x26200A };

void *CreateCompatibleDC(void *hdc)
{
	return calloc(1, sizeof(MemoryDC));
}

int DeleteDC(void *hdc)
{
	free(hdc);
	return 1;
}

void *SelectObject(void *hdc, void *object)
{
	MemoryDC *dc = hdc;
	void *old = dc->bitmap;
	dc->bitmap = object;
	return old;
}

int DeleteObject(void *object)
{
	return GdipDisposeImage(object) == 0;
}

/* A ternary raster operation: bit (P*4 + S*2 + D) of the operation's third byte is the result
 * for pattern P, source S and destination D. No brush is selected, so the pattern is black. */
static uint32_t Raster(uint32_t rop, uint32_t source, uint32_t dest)
{
	uint32_t result = 0;
	for (int i = 0; i < 4; i++) {
		if ((rop >> 16) & (1u << i)) {
			result |= ((i & 2) ? source : ~source) & ((i & 1) ? dest : ~dest);
		}
	}
	return result;
}

int BitBlt(void *hdcDest, int x, int y, int width, int height, void *hdcSrc, int sx, int sy, uint32_t rop)
{
	void *destBitmap = ((MemoryDC *)hdcDest)->bitmap, *srcBitmap = ((MemoryDC *)hdcSrc)->bitmap;
	GpRect destRect = { x, y, width, height }, srcRect = { sx, sy, width, height };
	BitmapData dest, src;
	if (GdipBitmapLockBits(destBitmap, &destRect, LOCK_READ | LOCK_WRITE, FORMAT_32BPP_ARGB, &dest) != 0) {
		return 0;
	}
	if (GdipBitmapLockBits(srcBitmap, &srcRect, LOCK_READ, FORMAT_32BPP_ARGB, &src) != 0) {
		GdipBitmapUnlockBits(destBitmap, &dest);
		return 0;
	}
	for (int row = 0; row < height; row++) {
		uint32_t *d = (uint32_t *)(dest.scan0 + row * dest.stride);
		const uint32_t *s = (const uint32_t *)(src.scan0 + row * src.stride);
		for (int column = 0; column < width; column++) {
			d[column] = Raster(rop, s[column], d[column]);
		}
	}
	GdipBitmapUnlockBits(srcBitmap, &src);
	GdipBitmapUnlockBits(destBitmap, &dest);
	return 1;
}
