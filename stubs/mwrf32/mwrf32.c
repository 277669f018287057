/* 代替明华 mwrf32 IC 卡读写器的动态库（设备）：src/CardInteface/mwrf32.cs 经 DllImport("mwrf32.dll") 调用的函数。
 * 读写器上放着一张 M1 卡（16 扇区，每扇区 4 块，每块 16 字节，第 4 块是密码块），卡的内容存在一个文件里：
 * 环境变量 MWRF32_CARD 指定的路径，没有指定时是本库旁边的 mwrf32.card。文件还不存在时是一张新卡：
 * 数据全为 0，各扇区 A、B 密码都是 000000000000（本店发的卡）。
 * 编译（pos.sh）：gcc -shared -fPIC -o bin/libmwrf32.so mwrf32.c -ldl，POS.csproj 把它复制到 POS.exe 旁边 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define HANDLE 1
static int opened;                      /* rf_init 以后为 1 */
static unsigned char keys[8][16][6];    /* rf_load_key 装入的密码：[模式][扇区] */
static int key_loaded[8][16];
static unsigned char card[1024];
static int selected;                    /* rf_card 选中了卡 */
static int auth_sector = -1;            /* 已通过密码校验的扇区 */

static const char *card_path(void)
{
    static char path[4096];
    const char *env = getenv("MWRF32_CARD");
    Dl_info info;
    if (env && *env) return env;
    if (dladdr((void *)card_path, &info) && info.dli_fname) {
        const char *slash = strrchr(info.dli_fname, '/');
        size_t n = slash ? (size_t)(slash - info.dli_fname + 1) : 0;
        if (n + 12 < sizeof path) {
            memcpy(path, info.dli_fname, n);
            strcpy(path + n, "mwrf32.card");
            return path;
        }
    }
    return "mwrf32.card";
}

static int load_card(void)
{
    FILE *f = fopen(card_path(), "rb");
    if (f) {
        size_t n = fread(card, 1, sizeof card, f);
        fclose(f);
        return n == sizeof card ? 0 : -1;
    }
    memset(card, 0, sizeof card);       /* 新卡：序列号在第 0 块，密码块里 A、B 密码为 0，控制字节为出厂值 */
    unsigned int serial = (unsigned int)time(NULL) ^ 0x5A5A0000u;
    memcpy(card, &serial, 4);
    card[4] = card[0] ^ card[1] ^ card[2] ^ card[3];
    for (int s = 0; s < 16; s++) {
        unsigned char *t = card + (s * 4 + 3) * 16;
        t[6] = 0xFF; t[7] = 0x07; t[8] = 0x80; t[9] = 0x69;
    }
    return 0;
}

static int save_card(void)
{
    FILE *f = fopen(card_path(), "wb");
    if (!f) return -1;
    size_t n = fwrite(card, 1, sizeof card, f);
    return (fclose(f) == 0 && n == sizeof card) ? 0 : -1;
}

int rf_init(short port, int baud)
{
    if (port < 0 || baud <= 0) return -1;
    opened = 1;
    selected = 0;
    auth_sector = -1;
    return HANDLE;
}

short rf_exit(int icdev)
{
    if (icdev != HANDLE || !opened) return 1;
    opened = selected = 0;
    auth_sector = -1;
    return 0;
}

short rf_beep(int icdev, int msec)
{
    return (icdev == HANDLE && opened && msec >= 0) ? 0 : 1;
}

short rf_get_status(int icdev, unsigned char *state)
{
    static const char version[] = "mwrf32 V1.0";
    if (icdev != HANDLE || !opened) return 1;
    memcpy(state, version, sizeof version);
    return 0;
}

short rf_load_key(int icdev, int mode, int secnr, unsigned char *keybuff)
{
    if (icdev != HANDLE || !opened || mode < 0 || mode > 7 || secnr < 0 || secnr > 15) return 1;
    memcpy(keys[mode][secnr], keybuff, 6);
    key_loaded[mode][secnr] = 1;
    return 0;
}

/* 寻卡并选中：snr 得到卡的 4 字节序列号 */
short rf_card(int icdev, int mode, unsigned char *snr)
{
    if (icdev != HANDLE || !opened || load_card() != 0) return 1;
    memcpy(snr, card, 4);
    selected = 1;
    auth_sector = -1;
    return 0;
}

/* 用装入的密码校验扇区：模式 0-2 校验 A 密码，4-6 校验 B 密码 */
short rf_authentication(int icdev, int mode, int secnr)
{
    auth_sector = -1;
    if (icdev != HANDLE || !selected || mode < 0 || mode > 7 || secnr < 0 || secnr > 15 || !key_loaded[mode][secnr])
        return 1;
    const unsigned char *trailer = card + (secnr * 4 + 3) * 16;
    if (memcmp(keys[mode][secnr], mode < 4 ? trailer : trailer + 10, 6) != 0) return 4;
    auth_sector = secnr;
    return 0;
}

short rf_read(int icdev, int blocknr, unsigned char *databuff)
{
    if (icdev != HANDLE || !selected || blocknr < 0 || blocknr > 63 || blocknr / 4 != auth_sector) return 1;
    memcpy(databuff, card + blocknr * 16, 16);
    return 0;
}

/* 写一块：同读写器一样写入所传数组的 16 字节 */
short rf_write(int icdev, int blocknr, unsigned char *databuff)
{
    if (icdev != HANDLE || !selected || blocknr <= 0 || blocknr > 63 || blocknr / 4 != auth_sector) return 1;
    memcpy(card + blocknr * 16, databuff, 16);
    return save_card() == 0 ? 0 : 1;
}

short rf_halt(int icdev)
{
    if (icdev != HANDLE || !selected) return 1;
    selected = 0;
    auth_sector = -1;
    return 0;
}
