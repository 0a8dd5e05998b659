/*
 * Stand-in for two parts of the Windows CE device OS, built as libole32.so beside each program: ole32.dll's
 * CoInitializeEx and CoCreateInstance, and the imaging library's ImagingFactory COM class (IImagingFactory,
 * IImage, IBitmapImage) that the client creates with Activator.CreateInstance(Type.GetTypeFromCLSID(...)).
 * libgdiplus (the library under Mono's System.Drawing) decodes, scales and converts the pictures.
 * Mono looks for its own DllImport("ole32.dll") (the CoCreateInstance behind that CreateInstance) beside
 * mscorlib and then by the bare name "ole32.dll", which is this library's soname: once the client has loaded
 * it from beside the program (CoInitializeEx, when it first reads the factory's CLSID), the runtime's
 * CoCreateInstance comes here too.
 * A method declared in C# without PreserveSig is called with the address of its return value last and
 * returns an HRESULT. The pixels LockBits hands out lie below 2 GB, as on the 32-bit device: the client
 * keeps their address in an Int32.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <stdio.h>
#include <sys/mman.h>

#ifndef MAP_32BIT
#define MAP_32BIT 0	/* no such flag here: the address below is only a hint */
#endif

typedef int HRESULT;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;

#define S_OK 0
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_FAIL ((HRESULT)0x80004005)
#define E_OUTOFMEMORY ((HRESULT)0x8007000E)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)

static const GUID IID_IUnknown = { 0, 0, 0, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID CLSID_ImagingFactory = { 0x327ABDA8, 0x072B, 0x11D3, { 0x9D, 0x7B, 0, 0, 0xF8, 0x1E, 0xF3, 0x2E } };
static const GUID IID_IImagingFactory = { 0x327ABDA7, 0x072B, 0x11D3, { 0x9D, 0x7B, 0, 0, 0xF8, 0x1E, 0xF3, 0x2E } };
static const GUID IID_IImage = { 0x327ABDA9, 0x072B, 0x11D3, { 0x9D, 0x7B, 0, 0, 0xF8, 0x1E, 0xF3, 0x2E } };
static const GUID IID_IBitmapImage = { 0x327ABDAA, 0x072B, 0x11D3, { 0x9D, 0x7B, 0, 0, 0xF8, 0x1E, 0xF3, 0x2E } };

/* libgdiplus' flat API */
typedef void GpImage;
typedef void GpGraphics;
typedef struct { uint32_t Width, Height; int32_t Stride; int32_t PixelFormat; void *Scan0; uintptr_t Reserved; } BitmapData;
typedef struct { BitmapData data; uintptr_t more[8]; } LockedData;	/* libgdiplus keeps fields of its own after GDI+'s */
typedef struct { int32_t X, Y, Width, Height; } GpRect;
typedef struct { uint32_t GdiplusVersion; void *DebugEventCallback; int32_t SuppressBackgroundThread, SuppressExternalCodecs; } GdiplusStartupInput;

int GdiplusStartup(uintptr_t *token, const GdiplusStartupInput *input, void *output);
int GdipLoadImageFromDelegate_linux(int (*getHeader)(uint8_t *, int), int (*getBytes)(uint8_t *, int, int),
	int (*putBytes)(uint8_t *, int), long (*seek)(int, int), void (*close)(void), long (*size)(void), GpImage **image);
int GdipGetImageWidth(GpImage *image, uint32_t *width);
int GdipGetImageHeight(GpImage *image, uint32_t *height);
int GdipCreateBitmapFromScan0(int width, int height, int stride, int32_t format, uint8_t *scan0, GpImage **bitmap);
int GdipGetImageGraphicsContext(GpImage *image, GpGraphics **graphics);
int GdipSetInterpolationMode(GpGraphics *graphics, int mode);
int GdipDrawImageRectI(GpGraphics *graphics, GpImage *image, int x, int y, int width, int height);
int GdipDeleteGraphics(GpGraphics *graphics);
int GdipBitmapLockBits(GpImage *bitmap, const GpRect *rect, uint32_t flags, int32_t format, LockedData *data);
int GdipBitmapUnlockBits(GpImage *bitmap, LockedData *data);
int GdipDisposeImage(GpImage *image);

#define PixelFormat32bppARGB 0x26200A
#define InterpolationModeHighQualityBicubic 7
#define ImageLockModeRead 1

typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct { int32_t cx, cy; } SIZE;
typedef struct {
	GUID RawDataFormat;
	int32_t PixelFormat;
	uint32_t Width, Height, TileWidth, TileHeight;
	double Xdpi, Ydpi;
	uint32_t Flags;
} ImageInfo;

/* A factory, an image (IImage) or a bitmap (IBitmapImage): one kind of object with the vtable of its interface. */
typedef struct {
	void **vtbl;
	int refs;
	const GUID *iid;
	GpImage *image;
	void *locked;		/* the pixels handed out by LockBits */
	size_t lockedSize;
} Object;

static void *factoryVtbl[8], *imageVtbl[9], *bitmapVtbl[9];

static Object *create(void **vtbl, const GUID *iid, GpImage *image)
{
	Object *o = calloc(1, sizeof(Object));
	o->vtbl = vtbl;
	o->refs = 1;
	o->iid = iid;
	o->image = image;
	return o;
}

static HRESULT notImplemented(void) { return E_NOTIMPL; }

static uint32_t AddRef(Object *o) { return __atomic_add_fetch(&o->refs, 1, __ATOMIC_SEQ_CST); }

static uint32_t Release(Object *o)
{
	int refs = __atomic_sub_fetch(&o->refs, 1, __ATOMIC_SEQ_CST);
	if (refs == 0) {
		if (o->image != NULL)
			GdipDisposeImage(o->image);
		if (o->locked != NULL)
			munmap(o->locked, o->lockedSize);
		free(o);
	}
	return refs;
}

static HRESULT QueryInterface(Object *o, const GUID *iid, void **out)
{
	if (memcmp(iid, &IID_IUnknown, sizeof(GUID)) != 0 && memcmp(iid, o->iid, sizeof(GUID)) != 0) {
		*out = NULL;
		return E_NOINTERFACE;
	}
	AddRef(o);
	*out = o;
	return S_OK;
}

/* The image drawn at width x height into a new 32-bit bitmap. */
static GpImage *scaled(GpImage *image, uint32_t width, uint32_t height)
{
	GpImage *bitmap = NULL;
	GpGraphics *g;
	if (GdipCreateBitmapFromScan0(width, height, 0, PixelFormat32bppARGB, NULL, &bitmap) != 0)
		return NULL;
	GdipGetImageGraphicsContext(bitmap, &g);
	GdipSetInterpolationMode(g, InterpolationModeHighQualityBicubic);
	GdipDrawImageRectI(g, image, 0, 0, width, height);
	GdipDeleteGraphics(g);
	return bitmap;
}

/* The bytes being decoded, read by libgdiplus through the callbacks below. */
static __thread const uint8_t *source;
static __thread long sourceSize, sourcePos;

static int getHeader(uint8_t *buf, int len)
{
	if (len > sourceSize)
		len = sourceSize;
	memcpy(buf, source, len);
	return len;
}

static int getBytes(uint8_t *buf, int len, int peek)
{
	if (len > sourceSize - sourcePos)
		len = sourceSize - sourcePos;
	memcpy(buf, source + sourcePos, len);
	if (!peek)
		sourcePos += len;
	return len;
}

static int putBytes(uint8_t *buf, int len) { return 0; }

static long seekBytes(int offset, int whence)
{
	sourcePos = (whence == SEEK_SET ? 0 : whence == SEEK_CUR ? sourcePos : sourceSize) + offset;
	return sourcePos;
}

static void closeBytes(void) { }

static long sizeBytes(void) { return sourceSize; }

/* IImagingFactory */

/* The picture is decoded at once, so the buffer stays the caller's whatever disposalFlag says. */
static HRESULT CreateImageFromBuffer(Object *o, const uint8_t *buffer, uint32_t size, int disposalFlag, Object **image, uint32_t *ret)
{
	GpImage *decoded = NULL;
	source = buffer;
	sourceSize = size;
	sourcePos = 0;
	*image = NULL;
	if (GdipLoadImageFromDelegate_linux(getHeader, getBytes, putBytes, seekBytes, closeBytes, sizeBytes, &decoded) != 0)
		return E_FAIL;
	*image = create(imageVtbl, &IID_IImage, decoded);
	*ret = S_OK;
	return S_OK;
}

/* The bitmap keeps 32-bit pixels; LockBits hands them out in the format it is asked for. */
static HRESULT CreateBitmapFromImage(Object *o, Object *image, uint32_t width, uint32_t height, int32_t format, int hints, Object **bitmap, uint32_t *ret)
{
	GpImage *pixels = scaled(image->image, width, height);
	*bitmap = NULL;
	if (pixels == NULL)
		return E_OUTOFMEMORY;
	*bitmap = create(bitmapVtbl, &IID_IBitmapImage, pixels);
	*ret = S_OK;
	return S_OK;
}

static void *factoryVtbl[] = { QueryInterface, AddRef, Release,
	notImplemented /* CreateImageFromStream */, notImplemented /* CreateImageFromFile */, CreateImageFromBuffer,
	notImplemented /* CreateNewBitmap */, CreateBitmapFromImage };

/* IImage */

/* The size is what the callers read. */
static HRESULT GetImageInfo(Object *o, ImageInfo *info, uint32_t *ret)
{
	memset(info, 0, sizeof(ImageInfo));
	GdipGetImageWidth(o->image, &info->Width);
	GdipGetImageHeight(o->image, &info->Height);
	*ret = S_OK;
	return S_OK;
}

static HRESULT GetThumbnail(Object *o, uint32_t width, uint32_t height, Object **thumbnail, uint32_t *ret)
{
	GpImage *pixels = scaled(o->image, width, height);
	*thumbnail = NULL;
	if (pixels == NULL)
		return E_OUTOFMEMORY;
	*thumbnail = create(imageVtbl, &IID_IImage, pixels);
	*ret = S_OK;
	return S_OK;
}

static void *imageVtbl[] = { QueryInterface, AddRef, Release,
	notImplemented /* GetPhysicalDimension */, GetImageInfo, notImplemented /* SetImageFlags */,
	notImplemented /* Draw */, notImplemented /* PushIntoSink */, GetThumbnail };

/* IBitmapImage */

static HRESULT GetSize(Object *o, SIZE *size, uint32_t *ret)
{
	GdipGetImageWidth(o->image, (uint32_t *)&size->cx);
	GdipGetImageHeight(o->image, (uint32_t *)&size->cy);
	*ret = S_OK;
	return S_OK;
}

/* The pixels of rect in the given format, copied out: the callers only read them. */
static HRESULT LockBits(Object *o, const RECT *rect, uint32_t flags, int32_t format, BitmapData *data, uint32_t *ret)
{
	GpRect r = { rect->left, rect->top, rect->right - rect->left, rect->bottom - rect->top };
	LockedData gdip;
	void *pixels;
	size_t size;
	if (o->locked != NULL || GdipBitmapLockBits(o->image, &r, ImageLockModeRead, format, &gdip) != 0)
		return E_FAIL;
	size = (size_t)gdip.data.Stride * gdip.data.Height;
	pixels = mmap((void *)0x10000000, size, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_32BIT, -1, 0);
	if (pixels == MAP_FAILED || (uintptr_t)pixels + size > 0x80000000u) {
		if (pixels != MAP_FAILED)
			munmap(pixels, size);
		GdipBitmapUnlockBits(o->image, &gdip);
		return E_OUTOFMEMORY;
	}
	memcpy(pixels, gdip.data.Scan0, size);
	GdipBitmapUnlockBits(o->image, &gdip);
	o->locked = pixels;
	o->lockedSize = size;
	*data = gdip.data;
	data->Scan0 = pixels;
	*ret = S_OK;
	return S_OK;
}

static HRESULT UnlockBits(Object *o, BitmapData *data, uint32_t *ret)
{
	if (o->locked == NULL)
		return E_FAIL;
	munmap(o->locked, o->lockedSize);
	o->locked = NULL;
	*ret = S_OK;
	return S_OK;
}

static void *bitmapVtbl[] = { QueryInterface, AddRef, Release,
	GetSize, notImplemented /* GetPixelFormatID */, LockBits, UnlockBits, notImplemented /* GetPalette */, notImplemented /* SetPalette */ };

/* ole32 */

HRESULT CoInitializeEx(void *reserved, uint32_t coInit) { return S_OK; }

/* The one class registered on this device is the imaging factory. */
HRESULT CoCreateInstance(const GUID *clsid, void *outer, uint32_t context, const GUID *iid, void **out)
{
	static uintptr_t token;
	GdiplusStartupInput input = { 1, NULL, 0, 0 };
	Object *factory;
	HRESULT hr;
	*out = NULL;
	if (memcmp(clsid, &CLSID_ImagingFactory, sizeof(GUID)) != 0)
		return REGDB_E_CLASSNOTREG;
	if (token == 0 && GdiplusStartup(&token, &input, NULL) != 0)
		return E_FAIL;
	factory = create(factoryVtbl, &IID_IImagingFactory, NULL);
	hr = QueryInterface(factory, iid, out);
	Release(factory);
	return hr;
}
