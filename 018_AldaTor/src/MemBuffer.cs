/*
 * Owns one block of unmanaged memory obtained from Module1.@new, either filled with a copy of part
 * of a managed array or left at a given size. A zero size allocates nothing and leaves the pointer
 * null. GetMbw initialises an mbw_t from the pointer and size. Dispose frees the block through
 * Module1.delete. Afterwards, Size still reports the original count.
 */
using System;
using System.Runtime.InteropServices;

public class MemBuffer : IDisposable
{
    //----------------------------------------------------
    //  zmienne
    //----------------------------------------------------

    private unsafe byte* f_memory;
    private UInt32 f_size;

    //----------------------------------------------------
    //  konstruktory i destruktory
    //----------------------------------------------------

    public unsafe MemBuffer(byte[] arr, UInt32 offset, UInt32 count)
    {
        // Copies count bytes from arr[offset] on, one at a time; for offset 2 and count 3 the
        // block receives arr[2], arr[3] and arr[4].
        if (count != 0)
        {
            byte* p_memory = (byte*)Module1.@new(count);
            this.f_memory = p_memory;

            UInt32 i = 0;
            if (0 < count)
            {
                do
                {
                    *p_memory = arr[i + offset];
                    p_memory = (byte*)(((IntPtr)p_memory) + 1);
                    i = i + 1;
                }
                while (i < count);
            }
        }
        else
            this.f_memory = (byte*)0;

        this.f_size = count;
        return;
    }

    //----------------------------------------------------

    public unsafe MemBuffer(UInt32 aSize)
    {
        // The block is allocated but not filled here.
        if (aSize != 0)
        {
            this.f_memory = (byte*)Module1.@new(aSize);
        }
        else
            this.f_memory = (byte*)0;

        this.f_size = aSize;
        return;
    }

    //----------------------------------------------------

    private MemBuffer(MemBuffer other)
    {
        return;
    }

    private unsafe void ReleaseMemory()
    {
        byte* tmp = this.f_memory;
        if (tmp != (byte*)0)
        {
            Module1.delete(tmp);
        }
        return;
    }

    //----------------------------------------------------
    //  metody
    //----------------------------------------------------
    public unsafe void GetMbw(mbw_t* pmbw)
    {
        if (pmbw != (mbw_t*)0)
        {
            // Size is narrowed to UInt16, so only its low 16 bits reach mbw_init; 70000, for
            // example, arrives as 4464.
            Module1.mbw_init(pmbw, this.f_memory, (UInt16)this.f_size);
        }

        return;
    }
    

    public UInt32 Size
    {
        get
        {
            return this.f_size;
        }
    }

    protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
    {
        // The block is freed only on the explicit path, and the pointer is nulled so a second
        // Dispose frees nothing.
        if (disposing == true)
        {
            byte* tmp = this.f_memory;
            if (tmp != (byte*)0)
            {
                Module1.delete(tmp);
                this.f_memory = (byte*)0;
            }
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        System.GC.SuppressFinalize(this);
    }
}
