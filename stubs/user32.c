/*
 * Stand-in for the Windows user library (user32.dll), built as libuser32.so beside the exe.
 * A Windows tree-view message can't reach a Mono control, so SendMessage does nothing and
 * returns 0: the tree shows no icons.
 */
#include <stdint.h>

intptr_t SendMessage(void *hwnd, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
    return 0;
}
