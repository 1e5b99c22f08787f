/*
 * Stand-in for the Windows libraries that the module calls: EncodePointer and DecodePointer
 * (KERNEL32.dll), _encoded_null, new, delete and _cexit (MSVCR100.dll). memmove is the C
 * library's own, found through this library's dependencies. Program.dll.config maps both
 * library names here.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <time.h>
#include <unistd.h>

/* Per-process and never 0, so an encoded pointer is never the raw one. */
static uintptr_t secret;

__attribute__((constructor)) static void choose_secret(void)
{
    secret = ((((uintptr_t)getpid()) << 32) ^ ((uintptr_t)time(NULL)) ^ ((uintptr_t)&secret)) | 1;
}

void *EncodePointer(void *ptr)
{
    return (void *)(((uintptr_t)ptr) ^ secret);
}

void *DecodePointer(void *ptr)
{
    return (void *)(((uintptr_t)ptr) ^ secret);
}

void *_encoded_null(void)
{
    return EncodePointer(NULL);
}

void *new(uint64_t size)
{
    return malloc(size ? size : 1);
}

void delete(void *ptr)
{
    free(ptr);
}

/* The exit work of the C runtime that applies here, without ending the process. */
void _cexit(void)
{
    fflush(NULL);
}
