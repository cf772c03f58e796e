/* Stand-in for the three functions the module imports from msvcrt.dll (Module1.Runtime.cs): Mono maps
   msvcrt.dll to libc, which lacks them. Built by gcc to libmsvcrt.so beside the module; the module's
   .dll.config maps msvcrt.dll here, and maps the C++ name ?terminate@@YAXXZ (which ELF can't export)
   to msvcrt_terminate. */
#include <stdlib.h>

/* Pointers are stored as they are: the encoding only has to round-trip. */
void *_encode_pointer(void *p)
{
	return p;
}

void *_decode_pointer(void *p)
{
	return p;
}

/* Ends the process at once, like the C++ runtime's terminate. */
void msvcrt_terminate(void)
{
	abort();
}
